using System.Data;
using System.ServiceModel;

namespace ELBEREX.EmrSysWebservices
{
    /// <summary>
    /// EMR web service 的接口（SOAP）。客户端 EmrSysWebservicesUse 与服务端 stubs/EmrSysWebservice 共用此文件。
    /// </summary>
    [ServiceContract]
    [XmlSerializerFormat]
    public interface IEmrSysWebservice
    {
        /// <summary>按 args[0] 取一个字符串：数据库账号、医院代码、报告目录、检验索引号等</summary>
        [OperationContract]
        string myEmrGenralStr(object[] args);

        /// <summary>按 args[0] 取一个数据集：如 "Expenses" 住院费用</summary>
        [OperationContract]
        DataSet myEmrGenralDataSet(object[] args);

        /// <summary>病案数据写入 HIS</summary>
        [OperationContract]
        void myEmrToHis(string strPatientID, string strVisitID, string strFlag);

        /// <summary>病人的检查申请：strPatientDate 为 "病人ID@yyyyMMdd"</summary>
        [OperationContract]
        DataSet myEmrGetExamMaster(string strPatientDate, int nVisitID);

        /// <summary>检查报告</summary>
        [OperationContract]
        DataSet myEmrGetExamReport(string strExamNo);
    }
}
