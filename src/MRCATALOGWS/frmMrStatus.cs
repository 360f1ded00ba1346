/*
 * Looks up one discharged visit by the text in the search box, shows its record status, dates and
 * staff, and offers actions on that visit. A successful query is the only place that sets
 * m_strPatientId and fills the read-only patient and visit boxes. The transfer button reads that
 * field, while the cancel-receive and alias buttons read the boxes, so a query has to run before
 * any of them. On load, two settings rows decide whether the cancel-receive button and the alias
 * controls are shown at all.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ELBEREX.EmrSysCom;
using ELBEREX.EmrSysDAL;
using ELBEREX.EmrSysWebservices;
using System.Web.Services;

namespace ELBEREX.MRCATALOGWS
{
    public partial class frmMrStatus : Form
    {
        public frmMrStatus()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Empty means no patient is selected. btnQuery_Click sets it only on a single match, and
        /// btnOpen_Click refuses to transfer while it is empty or blank.
        /// </summary>
        string m_strPatientId = "";
        private void btnQuery_Click(object sender, EventArgs e)
        {
            // Status, date and staff boxes are cleared up front because the branches below only
            // fill them when the column is non-null. A record without them would otherwise show the
            // previous patient's values. The patient for transfer is cleared too, so only a query
            // that finds one visit selects it.
            m_strPatientId = "";
            txtMR_DOCTOR_PART_STATUS.Text = "";
            txtMR_NURSE_PART_STATUS.Text = "";
            txtMR_BACK_DATE_TIME.Text = "";
            txtCATALOG_DATE.Text = "";
            txtPAPER_MR_RECEIVE_DATE.Text = "";
            txtMR_BACK_MAN.Text = "";
            txtCATALOGER.Text = "";
            txtPAPER_MR_RECEIVER.Text = "";

            // Joins the patient index to its visits and keeps only discharged visits. The index's
            // inp_no is renamed inp_noa, which is the column name read back below.
            string strSql = "select b.*,a.name,a.inp_no as inp_noa from pat_master_index a,pat_visit b where a.patient_id=b.patient_id and b.discharge_date_time is not null  "; 
            // Only one radio button in the group can be checked, and rbtnINP starts checked. The
            // name options are hidden by the designer, so users can pick only patient id or
            // inpatient number. The input is trimmed and each single quote is doubled, so a'b
            // becomes 'a''b' and stays inside the literal. Phonetic input is also upper-cased
            // before comparing.
            if (rbtnId.Checked)
                strSql += " and a.patient_id='" + txtINP_NO.Text.Trim().Replace("'", "''") + "'";
            else if (rbtnName.Checked)
                strSql += " and a.name='" + txtINP_NO.Text.Trim().Replace("'", "''") + "'";
            else if (rbtnINP.Checked)
                strSql += " and a.inp_no='" + txtINP_NO.Text.Trim().Replace("'", "''") + "'";
            else if (rbtnNamePhonetic.Checked)
                strSql += " and a.name_phonetic='" + txtINP_NO.Text.Trim().ToUpper().Replace("'", "''") + "'";

            // Only the first table of the result is read.
            DataSet ds = DALUse.Query(strSql);
            // Exactly one row is required. No match and several matches (for example a patient
            // with more than one discharged visit) both end in the "not found" message, and the
            // name and number fields from the previous query stay on screen.
            if (ds.Tables[0].Rows.Count == 1)//查询出来的病历只能有一个
            {
                // This field gates the transfer button. It is set only on a single match.
                m_strPatientId = ds.Tables[0].Rows[0]["patient_id"].ToString();
                txtVisitId.Text = ds.Tables[0].Rows[0]["visit_id"].ToString();
                txtName.Text = ds.Tables[0].Rows[0]["name"].ToString();
                txtInpNo.Text = ds.Tables[0].Rows[0]["inp_noa"].ToString();
                txtPatId.Text = ds.Tables[0].Rows[0]["patient_id"].ToString();

                // Maps the stored status code to display text: "0" is 书写, "1" is 完成, "2" is 质控 and
                // "3" is 提交. Any other doctor code, for example "5", also shows 提交. The same code
                // for the nurse part shows an empty box.
                string status;
                if (ds.Tables[0].Rows[0]["MR_DOCTOR_PART_STATUS"] != System.DBNull.Value)
                {
                    status = ds.Tables[0].Rows[0]["MR_DOCTOR_PART_STATUS"].ToString();
                    switch (status)
                    {
                        case "0": txtMR_DOCTOR_PART_STATUS.Text = "书写"; break;
                        case "1": txtMR_DOCTOR_PART_STATUS.Text = "完成"; break;
                        case "2": txtMR_DOCTOR_PART_STATUS.Text = "质控"; break;
                        case "3": txtMR_DOCTOR_PART_STATUS.Text = "提交"; break;
                        default: txtMR_DOCTOR_PART_STATUS.Text = "提交"; break;
                    }
                }

                if (ds.Tables[0].Rows[0]["MR_NURSE_PART_STATUS"] != System.DBNull.Value)
                {
                    status = ds.Tables[0].Rows[0]["MR_NURSE_PART_STATUS"].ToString();
                    switch (status)
                    {
                        case "0": txtMR_NURSE_PART_STATUS.Text = "书写"; break;
                        case "1": txtMR_NURSE_PART_STATUS.Text = "完成"; break;
                        case "2": txtMR_NURSE_PART_STATUS.Text = "质控"; break;
                        case "3": txtMR_NURSE_PART_STATUS.Text = "提交"; break;
                        default:
                            txtMR_NURSE_PART_STATUS.Text = "";
                            break;
                    }
                }

                // A receipt counts as signed only when the time column is non-null and its text is
                // non-empty. Either condition failing shows 未签收. Catalog and archive below follow
                // the same two-step test.
                if (ds.Tables[0].Rows[0]["MR_BACK_DATE_TIME"] != System.DBNull.Value)
                {
                    txtMR_BACK_DATE_TIME.Text = ds.Tables[0].Rows[0]["MR_BACK_DATE_TIME"].ToString();
                    if (ds.Tables[0].Rows[0]["MR_BACK_DATE_TIME"].ToString().Length > 0)
                        txtReceive.Text = "已签收";
                    else
                        txtReceive.Text = "未签收";
                }
                else
                    txtReceive.Text = "未签收";

                if (ds.Tables[0].Rows[0]["CATALOG_DATE"] != System.DBNull.Value)
                {
                    txtCATALOG_DATE.Text = ds.Tables[0].Rows[0]["CATALOG_DATE"].ToString();
                    if (ds.Tables[0].Rows[0]["CATALOG_DATE"].ToString().Length > 0)
                        txtCatalog.Text = "已编目";
                    else
                        txtCatalog.Text = "未编目";
                }
                else
                    txtCatalog.Text = "未编目";

                if (ds.Tables[0].Rows[0]["PAPER_MR_RECEIVE_DATE"] != System.DBNull.Value)
                {
                    txtPAPER_MR_RECEIVE_DATE.Text = ds.Tables[0].Rows[0]["PAPER_MR_RECEIVE_DATE"].ToString();
                    if (ds.Tables[0].Rows[0]["PAPER_MR_RECEIVE_DATE"].ToString().Length > 0)
                        txtGuiDang.Text = "已归档";
                    else
                        txtGuiDang.Text = "未归档";
                }
                else
                    txtGuiDang.Text = "未归档";

                // Only the presence of a quality-control doctor is shown, as 是 or 否. The doctor's
                // value itself is not displayed anywhere.
                if (ds.Tables[0].Rows[0]["DOCTOR_OF_CONTROL_QUALITY"] != System.DBNull.Value)
                {
                    if (ds.Tables[0].Rows[0]["DOCTOR_OF_CONTROL_QUALITY"].ToString().Length > 0)
                        txtMRQC.Text = "是";
                    else
                        txtMRQC.Text = "否";
                }
                else
                    txtMRQC.Text = "否";
                // Staff names are copied only when present. A null leaves the blank set at the top
                // of the method.
                if (ds.Tables[0].Rows[0]["MR_BACK_MAN"] != System.DBNull.Value)
                {
                    txtMR_BACK_MAN.Text = ds.Tables[0].Rows[0]["MR_BACK_MAN"].ToString();
                }
                if (ds.Tables[0].Rows[0]["CATALOGER"] != System.DBNull.Value)
                {
                    txtCATALOGER.Text = ds.Tables[0].Rows[0]["CATALOGER"].ToString();
                }
                if (ds.Tables[0].Rows[0]["PAPER_MR_RECEIVER"] != System.DBNull.Value)
                {
                    txtPAPER_MR_RECEIVER.Text = ds.Tables[0].Rows[0]["PAPER_MR_RECEIVER"].ToString();
                }
                // The alias box is overwritten in both branches, because it is editable and its
                // text is what btnSign_Click writes back. Leaving it alone would carry one
                // patient's alias over to the next.
                if (ds.Tables[0].Rows[0]["INP_NO_ALIAS"] != System.DBNull.Value)
                {
                    txtINP_NO_ALIAS.Text = ds.Tables[0].Rows[0]["INP_NO_ALIAS"].ToString();
                }
                else
                {
                    txtINP_NO_ALIAS.Text = "";
                }
            }
            else
            {
                MessageBox.Show("未查出该患者，请重新确认查询！");
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (m_strPatientId.Trim().Length > 0)
            {
                // The visit comes from the read-only box filled by the last successful query. A failed
                // transfer throws before the success message.
                EmrSysWebservicesUse.myEmrToHis(m_strPatientId, txtVisitId.Text,"");
                MessageBox.Show("转移成功！");
            }
            else
            {
                MessageBox.Show("未查询出该病历,请重新确认查询！");
            }
        }

        /// <summary>
        /// Enter in the search box runs the same handler as the query button.
        /// </summary>
        private void txtINP_NO_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                btnQuery_Click(sender, e);
        }

        private void btnCancelReceive_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("确实要取消该患者的病历签收？", "提示：", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // Clears both the receiver and the receive time for the visit shown in the
                // read-only boxes. visit_id is appended unquoted as a number. The success message
                // appears only when at least one row changed; zero rows gives no message at all.
                string strSql = "update pat_visit set mr_back_man=null,mr_back_date_time=null where patient_id='"+txtPatId.Text.Replace("'", "''")+"' and visit_id="+txtVisitId.Text;
                if (DALUse.ExecuteSql(strSql) > 0)
                {
                    MessageBox.Show("取消成功！");
                }
            }
        }

        private void frmMrStatus_Load(object sender, EventArgs e)
        {
            #region 设置取消签收按钮
            //判断是否可以取消签收
            string cancelSql = "select settingvalue from goal_setting_table where settingid='20100316W001' and settingmodule='MRCATALOG'";
            // A missing settings row leaves the value at 0 and the button hidden. Any value above
            // 0 shows it. A non-numeric value makes Convert.ToInt32 throw, and the form fails to
            // load.
            int cancelSetting = 0;
            object cancelValue = DALUse.GetSingle(cancelSql);
            if (cancelValue != null)
                cancelSetting = Convert.ToInt32(cancelValue.ToString());
            if (cancelSetting > 0)
                btnCancelReceive.Visible = true;
            #endregion

            #region 设置校对病案号标记按钮
            //判断是否可以校对病案号
            string aliasSql = "select settingvalue from goal_setting_table where settingid='20100506W001' and settingmodule='MRCATALOG'";
            // Same pattern as the cancel setting. A positive value reveals the label, the alias
            // box and the sign button together, since signing needs all three.
            int aliasSetting = 0;
            object aliasValue = DALUse.GetSingle(aliasSql);
            if (aliasValue != null)
                aliasSetting = Convert.ToInt32(aliasValue.ToString());
            if (aliasSetting > 0)
            {
                lablSE.Visible = true;
                txtINP_NO_ALIAS.Visible = true;
                btnSign.Visible = true;
            }
            #endregion

        }

        private void btnSign_Click(object sender, EventArgs e)
        {
            // An empty alias is rejected with a message. Otherwise the update runs only when a
            // query has filled both the patient id and visit boxes. When either is empty, nothing
            // happens and no message is shown.
            if (txtINP_NO_ALIAS.Text.Length < 1)
            {
                MessageBox.Show("标记病案号不能为空！");
            }
            else if (txtPatId.Text.Length > 0 && txtVisitId.Text.Length>0)
            {
                if (txtINP_NO_ALIAS.Text.Length > 0)
                {
                    // Writes the alias, quote-escaped, to the visit shown on screen. As with
                    // cancel-receive, a zero-row update gives no feedback.
                    string strSql = "update pat_visit set INP_NO_ALIAS='" + txtINP_NO_ALIAS.Text.Replace("'", "''") + "' where patient_id='" + txtPatId.Text.Replace("'", "''") + "' and visit_id="+txtVisitId.Text;
                    if (DALUse.ExecuteSql(strSql) > 0)
                    {
                        MessageBox.Show("标记成功！");
                    }
                }
            }
        }
    }
}
