/*
 * Shows a fixed-size tool window with one progress bar scaled to disease count times patient
 * count. RunTime turns a (disease, patient) position into a bar value and pumps pending messages
 * so the bar repaints during a long loop on the UI thread.
 */
using System;
using System.Windows.Forms;

namespace ELBEREX.EMRCISAdapter
{
    /// <summary>
    /// 进度窗口：按病种数×病人数显示处理进度
    /// </summary>
    public class UCProcessBar : Form
    {
        private ProgressBar progressBar1;
        private int m_PatientCount;

        public UCProcessBar(int nDiseaseCount, int nPatientCount)
        {
            m_PatientCount = nPatientCount;
            progressBar1 = new ProgressBar();
            progressBar1.Dock = DockStyle.Fill;
            // Math.Max keeps Maximum at 1 or more even when either count is 0.
            progressBar1.Maximum = Math.Max(1, nDiseaseCount * nPatientCount);
            this.Controls.Add(progressBar1);
            this.ClientSize = new System.Drawing.Size(300, 24);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "正在统计...";
        }

        /// <summary>
        /// 进度前进到第nDisease个病种的第nPatient个病人
        /// </summary>
        public void RunTime(int nDisease, int nPatient)
        {
            // With 4 patients per disease, RunTime(2, 3) gives 2*4+3 = 11, then Min caps it at
            // Maximum.
            progressBar1.Value = Math.Min(progressBar1.Maximum, nDisease * m_PatientCount + nPatient);
            Application.DoEvents();
        }
    }
}
