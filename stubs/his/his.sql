-- Stands in for the HIS (hospital information system) database, on PostgreSQL.
-- Loaded into the database "his" as role his (see stubs/OracleStandIn/setup-db.sh).
-- BAJK08/BAJK09/BAJK11: the medical-record (病案) tables that frmMRCataLog.EmrToHis writes and
--   the web service stand-in's myEmrToHis writes; their columns are those EmrToHis names.
-- GY_GYDM: the common dictionary that frmMRCataLog.EmrSyschroBADict reads.
-- LAB_INDEX, INP_BILL_DETAIL, EXAM_MASTER, EXAM_REPORT: what the web service stand-in
--   (stubs/EmrSysWebservice) reads.

-- 病案首页
CREATE TABLE BAJK08 (
    KEY0801 numeric,        -- 病人流水号 (MAX + 1)
    COL0801 varchar,        -- 住院号
    COL0802 varchar,        -- 姓名
    COL0803 numeric,        -- 性别 1 男 2 女 3 未知 9 未说明 0
    COL0804 numeric,        -- 住院次数 (visit id)
    COL0805 timestamp,      -- 出生日期
    COL0806 varchar,        -- 婚姻
    COL0807 varchar,        -- 职业
    COL0809 varchar,        -- 民族
    COL0810 varchar,        -- 身份证号
    COL0811 varchar,        -- 工作单位
    COL0812 varchar,        -- 单位电话
    COL0813 varchar,        -- 邮编
    COL0814 varchar,        -- 通信地址
    COL0815 varchar,        -- 邮编
    COL0816 varchar,        -- 联系人
    COL0817 varchar,        -- 关系
    COL0818 varchar,        -- 联系人地址
    COL0819 varchar,        -- 联系人电话
    COL0820 numeric,        -- 血型 1 A 2 B 3 O 4 AB
    COL0821 numeric,        -- Rh
    COL0822 numeric,        -- 抢救次数
    COL0823 numeric,        -- 抢救成功次数
    COL0824 numeric,        -- 随访标志
    COL0825 varchar,        -- 随访期限
    COL0826 numeric,        -- 病案价值
    COL0827 numeric,        -- 病案质量 1 甲 2 乙 3 丙
    COL0828 varchar,        -- 质控医师
    COL0829 varchar,        -- 质控护士
    COL0834 varchar,        -- 科主任
    COL0835 varchar,        -- 主任医师
    COL0836 varchar,        -- 主治医师
    COL0837 varchar,        -- 住院医师
    COL0838 varchar,        -- 进修医师
    COL0839 varchar,        -- 研究生实习医师
    COL0841 timestamp,      -- 质控日期
    COL0842 varchar,        -- 编目员
    COL0844 varchar,        -- 入院科室
    COL0845 timestamp,      -- 入院时间
    COL0846 numeric,        -- 入院病情 1 危 2 急 3 一般 4
    COL0847 varchar,        -- 出院科室
    COL0848 timestamp,      -- 出院时间
    COL0850 timestamp,      -- 确诊日期
    COL0852 numeric,        -- 付款方式
    COL0854 varchar,        -- 主要诊断
    COL0855 varchar,        -- 治疗结果
    COL0856 varchar,        -- 诊断符合情况
    COL0857 varchar,        -- 诊断符合情况
    COL0860 numeric,        -- HBsAg
    COL0861 numeric,        -- HCV-Ab
    COL0862 numeric,        -- HIV-Ab
    COL0863 numeric,        -- 示教病例
    COL0866 numeric,        -- 尸检
    FLAG numeric            -- 0: 新写入
);

-- 病案诊断
CREATE TABLE BAJK09 (
    KEY0901 numeric,        -- 病人流水号 (BAJK08.KEY0801)
    KEY0902 varchar,        -- 诊断类型
    KEY0903 numeric,        -- 诊断序号
    COL0901 varchar,        -- 诊断
    COL0902 varchar         -- 治疗结果
);

-- 病案手术
CREATE TABLE BAJK11 (
    KEY1101 numeric,        -- 病人流水号 (BAJK08.KEY0801)
    KEY1102 numeric,        -- 手术序号
    COL1101 timestamp,      -- 手术日期
    COL1103 varchar,        -- 手术
    COL1105 varchar,        -- 切口等级
    COL1107 varchar,        -- 术者
    COL1108 varchar,        -- 一助
    COL1109 varchar,        -- 二助
    COL1110 varchar         -- 麻醉医师
);

-- 公用代码：DMLB 2 关系 3 职业 6 机构 7 婚姻 8 民族
CREATE TABLE GY_GYDM (
    DMLB varchar,           -- 代码类别
    DM varchar,             -- 代码
    MC varchar,             -- 名称
    SRM1 varchar            -- 输入码
);

-- 检验索引：每次住院一个检验索引号 (myEmrGenralStr "Get_x_exam_no")
CREATE TABLE LAB_INDEX (
    PATIENT_ID varchar,
    VISIT_ID   numeric,
    X_EXAM_NO  varchar
);

-- 住院费用明细 (myEmrGenralDataSet "Expenses")：COST_CLASS 为病案费用类别 01..17
CREATE TABLE INP_BILL_DETAIL (
    INP_NO     varchar,
    COST_CLASS varchar,
    COSTS      numeric
);

-- 检查申请 (myEmrGetExamMaster)
CREATE TABLE EXAM_MASTER (
    EXAM_NO        varchar,
    PATIENT_ID     varchar,
    EXAM_CLASS     varchar,
    EXAM_ITEM      varchar,
    EXAM_PART      varchar,
    RQS_USER       varchar,
    RQS_DEPT       varchar,
    RQS_DATE_TIME  timestamp,  -- 申请时间
    EXAM_COMP_DATE timestamp   -- 完成时间
);

-- 检查报告 (myEmrGetExamReport)
CREATE TABLE EXAM_REPORT (
    EXAM_NO    varchar,
    REPORT_TXT varchar
);
