// Stand-in for the FtpLib library, which no registry serves here: only the members that
// frmInterfaceFile calls, handing the FTP work to the FluentFTP package.
using FluentFTP;

namespace FtpLib
{
    public class FtpConnection
    {
        private readonly string host;
        private readonly string userName;
        private readonly string password;
        private FtpClient client;

        public FtpConnection(string host, string userName, string password)
        {
            this.host = host;
            this.userName = userName;
            this.password = password;
        }

        // A new client for every connect, so Open and Login work again after Close.
        public void Open()
        {
            client = new FtpClient(host, userName, password, 21);
        }

        // Connects and logs in; a refused login throws.
        public void Login()
        {
            client.Connect();
        }

        public void PutFile(string localFile, string remoteFile)
        {
            client.UploadFile(localFile, remoteFile);
        }

        public void Close()
        {
            client.Disconnect();
        }
    }
}
