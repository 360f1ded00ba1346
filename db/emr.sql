-- The EMR database schema on PostgreSQL: the tables of the EMR Oracle database and the columns of
-- them that the SQL in src/ uses. Codes and texts are varchar, dates and times timestamp, numbers
-- and flags numeric (every column the code compares or writes without quotes is numeric).
-- Load after stubs/OracleStandIn/oracle.sql, as the database's owner.

create table PAT_MASTER_INDEX (
    PATIENT_ID            varchar,
    INP_NO                varchar,
    NAME                  varchar,
    NAME_PHONETIC         varchar,
    SEX                   varchar,
    DATE_OF_BIRTH         timestamp,
    NATION                varchar,
    ID_NO                 varchar,
    PHONE_NUMBER_BUSINESS varchar,
    RELATIONSHIP          varchar
);

create table PAT_VISIT (
    PATIENT_ID                     varchar,
    VISIT_ID                       numeric,
    INP_NO                         varchar,
    INP_NO_ALIAS                   varchar,
    MARITAL_STATUS                 varchar,
    OCCUPATION                     varchar,
    SERVICE_AGENCY                 varchar,
    ZIP_CODE                       varchar,
    MAILING_ADDRESS                varchar,
    NEXT_OF_KIN                    varchar,
    NEXT_OF_KIN_ADDR               varchar,
    NEXT_OF_KIN_PHONE              varchar,
    BLOOD_TYPE                     varchar,
    BLOOD_TYPE_RH                  numeric,
    EMER_TREAT_TIMES               numeric,
    ESC_EMER_TIMES                 numeric,
    FOLLOW_INDICATOR               numeric,
    FOLLOW_INTERVAL                numeric,
    MR_VALUE                       varchar,
    MR_QUALITY                     varchar,
    DOCTOR_OF_CONTROL_QUALITY      varchar,
    NURSE_OF_CONTROL_QUALITY       varchar,
    DATE_OF_CONTROL_QUALITY        timestamp,
    DIRECTOR_ID                    varchar,
    CHIEF_DOCTOR_ID                varchar,
    ATTENDING_DOCTOR_ID            varchar,
    DOCTOR_IN_CHARGE_ID            varchar,
    ADVANCED_STUDIES_DOCTOR_ID     varchar,
    PRACTICE_DOCTOR_OF_GRADUATE_ID varchar,
    DOCTOR_IN_CHARGE               varchar,
    DEPT_ADMISSION_TO              varchar,
    ADMISSION_DATE_TIME            timestamp,
    PAT_ADM_CONDITION              varchar,
    DEPT_DISCHARGE_FROM            varchar,
    WARD_DISCHARGE_FROM            varchar,
    DISCHARGE_DATE_TIME            timestamp,
    DIAGNOSIS_DATE                 timestamp,
    MEDICAL_PAY_WAY                varchar,
    TOTAL_PAYMENTS                 numeric,
    HBSAG_INDICATOR                numeric,
    HCV_AB_INDICATOR               numeric,
    HIV_AB_INDICATOR               numeric,
    FIRST_CASE_INDICATOR           numeric,
    AUTOPSY_INDICATOR              numeric,
    NURSE_GROUP_NO                 varchar,
    MR_DOCTOR_PART_STATUS          numeric,
    MR_NURSE_PART_STATUS           numeric,
    MR_BACK_MAN                    varchar,
    MR_BACK_DATE_TIME              timestamp,
    CATALOGER                      varchar,
    CATALOG_DATE                   timestamp,
    PAPER_MR_RECEIVE_OPER_DATE     timestamp,
    PAPER_MR_RETURNER              varchar,
    PAPER_MR_OFFSET_DAYS           numeric,
    PAPER_MR_RECEIVE_DATE          timestamp,
    PAPER_MR_RECEIVER              varchar,
    PAGER_MR_FIRSTRECEIVE_TIME     timestamp,
    PAPER_MR_FIRSTOFFSET_DAYS      numeric
);

create table PATS_IN_HOSPITAL (
    PATIENT_ID          varchar,
    VISIT_ID            numeric,
    WARD_CODE           varchar,
    BED_NO              numeric,
    ADMISSION_DATE_TIME timestamp,
    ADM_WARD_DATE_TIME  timestamp,
    OPERATING_DATE      timestamp
);

create table BED_REC (
    WARD_CODE varchar,
    BED_NO    numeric,
    BED_LABEL varchar,
    DEPT_CODE varchar
);

create table DEPT_DICT (
    DEPT_CODE varchar,
    DEPT_NAME varchar
);

create table USERS (
    USER_ID   varchar,
    USER_NAME varchar,
    DB_USER   varchar
);

-- MR_ON_LINE_COMMIT takes MR_ON_LINE's rows by select *: same columns, same order.
create table MR_ON_LINE (
    PATIENT_ID        varchar,
    VISIT_ID          numeric,
    DEPT_CODE         varchar,
    REQUEST_DOCTOR_ID varchar
);

create table MR_ON_LINE_COMMIT (
    PATIENT_ID        varchar,
    VISIT_ID          numeric,
    DEPT_CODE         varchar,
    REQUEST_DOCTOR_ID varchar
);

create table MR_FILE_INDEX_CALLBACK (
    PATIENT_ID        varchar,
    VISIT_ID          numeric,
    APPROVE_DATE_TIME timestamp
);

create table FOLLOW_APPOINTMENT (
    PATIENT_ID            varchar,
    VISIT_ID              numeric,
    FOLLOW_DATE_TIME      timestamp,
    DISCHARGE_DATE_TIME   timestamp,
    NAME                  varchar,
    AGE                   numeric,
    SERVICE_AGENCY        varchar,
    MAILING_ADDRESS       varchar,
    NEXT_OF_KIN_PHONE     varchar,
    TREAT_RESULT          varchar,
    DIAGNOSIS_DESC        varchar,
    DOCTOR_IN_CHARGE      varchar,
    FOLLOWUP_TYPE         varchar,
    FOLLOWUP_DOCTOR       varchar,
    BODY_STATUS           varchar,
    GUIDING_OPINIONS      varchar,
    NEXT_FOLLOW_DATE_TIME timestamp,
    DATE_OF_BIRTH         timestamp,
    DEPT_DISCHARGE_FROM   varchar,
    WARD_DISCHARGE_FROM   varchar
);

create table DIAGNOSIS (
    PATIENT_ID     varchar,
    VISIT_ID       numeric,
    DIAGNOSIS_TYPE numeric,
    DIAGNOSIS_NO   numeric,
    DIAGNOSIS_DESC varchar,
    TREAT_RESULT   varchar
);

create table DIAGNOSTIC_CATEGORY (
    PATIENT_ID     varchar,
    VISIT_ID       numeric,
    DIAGNOSIS_TYPE numeric,
    DIAGNOSIS_NO   numeric,
    DIAGNOSIS_CODE varchar
);

create table DIAG_COMPARING (
    PATIENT_ID          varchar,
    VISIT_ID            numeric,
    DIAG_COMPARE_GROUP  numeric,
    DIAG_CORRESPONDENCE varchar
);

create table DIAG_COMP_GROUP_DICT (
    DIAG_COMP_GROUP_CODE numeric
);

create table OPERATION (
    PATIENT_ID        varchar,
    VISIT_ID          numeric,
    OPERATION_NO      numeric,
    OPERATING_DATE    timestamp,
    OPERATION_CODE    varchar,
    WOUND_GRADE       varchar,
    OPERATOR          varchar,
    FIRST_ASSISTANT   varchar,
    SECOND_ASSISTANT  varchar,
    ANESTHESIA_DOCTOR varchar
);

create table FINAL_CHIEF_DIAGNOSIS (
    PATIENT_ID   varchar,
    VISIT_ID     numeric,
    TREAT_RESULT varchar
);

create table EMR_DICT_DETAIL (
    CLASS_CODE varchar,
    DICT_CODE  varchar,
    DICT_NAME  varchar,
    INPUT_CODE varchar,
    MEMO       varchar,
    ORDER_NO   numeric
);

create table EMR_NURSE_EMRFILE_INDEX (
    PATIENT_ID        varchar,
    VISIT_ID          numeric,
    FILE_NO           numeric,
    TOPIC             varchar,
    CREATOR_NAME      varchar,
    CAPTION_DATE_TIME timestamp,
    BED_LABEL         varchar
);

create table EMR_NURSE_EMRFILE_ELEM (
    PATIENT_ID varchar,
    VISIT_ID   numeric,
    FILE_NO    numeric,
    ELEM_NO    numeric,
    ELEM_NAME  varchar,
    ELEM_TEXT  varchar
);

create table EMR_DISEASE_QUALITY_STD_ICD (
    DIAGNOSIS_CODE varchar,
    DIAGNOSIS_NAME varchar
);

create table VITAL_SIGNS_DICT (
    VITAL_SIGNS    varchar,
    VITAL_SIGNS_NO numeric,
    TIME_CELL      numeric,
    DATA_TYPE      varchar,
    UNITS          varchar,
    MAX_VALUE      numeric,
    MIN_VALUE      numeric,
    COL_FLAG       numeric,
    DISPLAY_ORDER  numeric
);

create table VITAL_SIGNS_REC (
    PATIENT_ID           varchar,
    VISIT_ID             numeric,
    RECORDING_DATE       timestamp,
    TIME_POINT           timestamp,
    VITAL_SIGNS          varchar,
    UNITS                varchar,
    VITAL_SIGNS_VALUES_C varchar,
    VITAL_SIGNS_NO       numeric
);

create table GOAL_SETTING_TABLE (
    SETTINGID     varchar,
    SETTINGMODULE varchar,
    SETTINGVALUE  varchar
);

create table MR_WORK_PATH (
    IP_ADDR varchar
);

-- frmMRCataLog logs each failed statement here, numbered from SEQ_XTOEMRLOG.
create table XTOEMRLOG (
    LOG_SN               numeric,
    EVENT_ID             varchar,
    LOG_DATETIME         timestamp,
    EXCEPTION_DBTYPE     varchar,
    EXCEPTION_STACKTRACE varchar,
    CODE_ROW_NUM         varchar,
    EXCEPTION_SQLSTR     varchar,
    EXCEPTION_CONTENT    varchar,
    NOTE                 varchar
);

create sequence SEQ_XTOEMRLOG;
