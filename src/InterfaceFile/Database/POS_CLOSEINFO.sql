/* The day-end close records that the interface file sums. */
create table POS_CLOSEINFO (
    CI_CLOSEDATE timestamp,
    CI_NETSALES decimal(18, 4),
    CI_TRANSVOID decimal(18, 4)
);
