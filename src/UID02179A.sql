-- Screen UID02179A, the stage master: its table, its list query and its captions.
CREATE TABLE IF NOT EXISTS STAGETM (
    STAGE_CODE      VARCHAR(8) NOT NULL PRIMARY KEY,
    STAGE_NAME01    VARCHAR(40),
    ZADD_DATE       DATETIME,
    ZADD_USER       VARCHAR(20),
    ZCHG_DATE       DATETIME,
    ZCHG_USER       VARCHAR(20),
    ZSECURITY_CODE1 VARCHAR(20),
    ZSECURITY_CODE2 VARCHAR(20),
    ZSECURITY_CODE3 VARCHAR(20),
    ZSECURITY_CODE4 VARCHAR(20),
    ZSECURITY_CODE5 VARCHAR(20),
    ZSECURITY_CODE6 VARCHAR(20),
    ZSECURITY_RIGHT INTEGER
);

INSERT INTO ZZUSQL (USQL_CODE, ORDINAL, TABLE_NAME, COLUMN_NAME) VALUES
    ('QID02179A', 1, 'STAGETM', 'STAGE_CODE'),
    ('QID02179A', 2, 'STAGETM', 'STAGE_NAME01');

INSERT INTO ZZCAPTION (UID_CODE, LABEL_ID, CAPTION) VALUES
    ('UID02179A', 'lbl_ZZLOOKUP_ANY_COLUMN', 'Any column'),
    ('UID02179A', 'lbl_STAGE_CODE', 'Stage code'),
    ('UID02179A', 'lbl_STAGE_NAME01', 'Stage name'),
    ('UID02179A', 'lbl_USECURITY_CODE1', 'Security code 1'),
    ('UID02179A', 'lbl_USECURITY_CODE2', 'Security code 2'),
    ('UID02179A', 'lbl_USECURITY_CODE3', 'Security code 3'),
    ('UID02179A', 'lbl_USECURITY_CODE4', 'Security code 4'),
    ('UID02179A', 'lbl_USECURITY_CODE5', 'Security code 5'),
    ('UID02179A', 'lbl_USECURITY_CODE6', 'Security code 6'),
    ('UID02179A', 'lbl_USECURITY_RIGHT', 'Security right'),
    ('UID02179A', 'lbl_USTAGE_CODE', 'View stage'),
    ('UID02179A', 'lbl_UZADD_DATE', 'Added on'),
    ('UID02179A', 'lbl_UZADD_USER', 'Added by'),
    ('UID02179A', 'lbl_UZCHG_DATE', 'Changed on'),
    ('UID02179A', 'lbl_UZCHG_USER', 'Changed by'),
    ('UID02179A', 'lbl_UXDIR_CODE', 'Directory code'),
    ('UID02179A', 'lbl_XUID_CODE', 'Screen code');
