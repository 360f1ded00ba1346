/*
 * Contract for forms that load themselves. Program.OpenScreen calls LoadForm(true) and then checks
 * whether the form is still open.
 */
namespace ELBEREX.EmrSysCom
{
    /// <summary>
    /// 动态窗体接口：EMR主程序按类名创建窗体后调用LoadForm
    /// </summary>
    public interface EMRDynamicFormInterface
    {
        bool LoadForm(bool bModel);
    }
}
