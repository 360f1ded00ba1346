namespace ELBEREX.EmrSysCom
{
    /// <summary>
    /// 编辑组件接口：EMR主程序承载组件，并传入当前病人
    /// </summary>
    public interface EmrEditUCInterface
    {
        //判断控件是否为不保存直接离开
        bool cmdCheckIsUnSave();
        //得到关闭标志
        bool getCloseFlag();
        //传递病人的信息
        void setPatientInfo(string strPatientID, int nVisitID);
    }
}
