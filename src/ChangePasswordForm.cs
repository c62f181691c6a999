/*
 * Dialog that changes the password of the "admin" or "user" account held by its owning
 * PropertiesForm. The constructor builds the controls and then swaps in localized captions, and
 * loading preselects the first account. OK checks the typed current password against the owner's
 * stored encrypted one, then that the new password matches its confirmation and is strong enough.
 * Only after all three checks pass does it write the encrypted new password and the account name
 * back to the owner and close. Ctrl key combinations are blocked in all three password boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LangLib;

namespace ServiceManagerApp
{
    public class ChangePasswordForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Disposes the designer's component container only on an explicit Dispose, then lets the
        /// base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePasswordForm));
            this.textCurrentPwd = new System.Windows.Forms.TextBox();
            this.lbCurrentPwd = new System.Windows.Forms.Label();
            this.textNewPwd = new System.Windows.Forms.TextBox();
            this.lbNewPwd = new System.Windows.Forms.Label();
            this.textConfirmNewPwd = new System.Windows.Forms.TextBox();
            this.lbConfirmNewPwd = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblAccountSelect = new System.Windows.Forms.Label();
            this.cbAccountSelect = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // textCurrentPwd
            // 
            this.textCurrentPwd.Location = new System.Drawing.Point(180, 49);
            this.textCurrentPwd.MaxLength = 32;
            this.textCurrentPwd.Name = "textCurrentPwd";
            this.textCurrentPwd.PasswordChar = '*';
            this.textCurrentPwd.Size = new System.Drawing.Size(192, 21);
            this.textCurrentPwd.TabIndex = 4;
            this.textCurrentPwd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            // 
            // lbCurrentPwd
            // 
            this.lbCurrentPwd.AutoSize = true;
            this.lbCurrentPwd.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lbCurrentPwd.Location = new System.Drawing.Point(12, 52);
            this.lbCurrentPwd.Name = "lbCurrentPwd";
            this.lbCurrentPwd.Size = new System.Drawing.Size(103, 14);
            this.lbCurrentPwd.TabIndex = 3;
            this.lbCurrentPwd.Text = "Current password";
            // 
            // textNewPwd
            // 
            this.textNewPwd.Location = new System.Drawing.Point(180, 76);
            this.textNewPwd.MaxLength = 32;
            this.textNewPwd.Name = "textNewPwd";
            this.textNewPwd.PasswordChar = '*';
            this.textNewPwd.Size = new System.Drawing.Size(192, 21);
            this.textNewPwd.TabIndex = 6;
            this.textNewPwd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            // 
            // lbNewPwd
            // 
            this.lbNewPwd.AutoSize = true;
            this.lbNewPwd.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lbNewPwd.Location = new System.Drawing.Point(12, 79);
            this.lbNewPwd.Name = "lbNewPwd";
            this.lbNewPwd.Size = new System.Drawing.Size(87, 14);
            this.lbNewPwd.TabIndex = 5;
            this.lbNewPwd.Text = "New password";
            // 
            // textConfirmNewPwd
            // 
            this.textConfirmNewPwd.Location = new System.Drawing.Point(180, 103);
            this.textConfirmNewPwd.MaxLength = 32;
            this.textConfirmNewPwd.Name = "textConfirmNewPwd";
            this.textConfirmNewPwd.PasswordChar = '*';
            this.textConfirmNewPwd.Size = new System.Drawing.Size(192, 21);
            this.textConfirmNewPwd.TabIndex = 8;
            this.textConfirmNewPwd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            // 
            // lbConfirmNewPwd
            // 
            this.lbConfirmNewPwd.AutoSize = true;
            this.lbConfirmNewPwd.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lbConfirmNewPwd.Location = new System.Drawing.Point(12, 106);
            this.lbConfirmNewPwd.Name = "lbConfirmNewPwd";
            this.lbConfirmNewPwd.Size = new System.Drawing.Size(131, 14);
            this.lbConfirmNewPwd.TabIndex = 7;
            this.lbConfirmNewPwd.Text = "Confirm new password";
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnOK.Location = new System.Drawing.Point(216, 130);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btnClose.Location = new System.Drawing.Point(297, 130);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblAccountSelect
            // 
            this.lblAccountSelect.AutoSize = true;
            this.lblAccountSelect.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblAccountSelect.Location = new System.Drawing.Point(12, 24);
            this.lblAccountSelect.Name = "lblAccountSelect";
            this.lblAccountSelect.Size = new System.Drawing.Size(53, 14);
            this.lblAccountSelect.TabIndex = 11;
            this.lblAccountSelect.Text = "Account";
            // 
            // cbAccountSelect
            // 
            this.cbAccountSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAccountSelect.FormattingEnabled = true;
            this.cbAccountSelect.Items.AddRange(new object[] {
            "admin",
            "user"});
            this.cbAccountSelect.Location = new System.Drawing.Point(180, 23);
            this.cbAccountSelect.Name = "cbAccountSelect";
            this.cbAccountSelect.Size = new System.Drawing.Size(192, 20);
            this.cbAccountSelect.TabIndex = 12;
            // 
            // ChangePasswordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(384, 171);
            this.Controls.Add(this.cbAccountSelect);
            this.Controls.Add(this.lblAccountSelect);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.textConfirmNewPwd);
            this.Controls.Add(this.lbConfirmNewPwd);
            this.Controls.Add(this.textNewPwd);
            this.Controls.Add(this.lbNewPwd);
            this.Controls.Add(this.textCurrentPwd);
            this.Controls.Add(this.lbCurrentPwd);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ChangePasswordForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change Password";
            this.Load += new System.EventHandler(this.ChangePasswordForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion



        private System.Windows.Forms.TextBox textCurrentPwd;
        private System.Windows.Forms.Label lbCurrentPwd;
        private System.Windows.Forms.TextBox textNewPwd;
        private System.Windows.Forms.Label lbNewPwd;
        private System.Windows.Forms.TextBox textConfirmNewPwd;
        private System.Windows.Forms.Label lbConfirmNewPwd;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblAccountSelect;
        private System.Windows.Forms.ComboBox cbAccountSelect;



        #region CTOR

        public ChangePasswordForm()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because it overwrites the captions the designer has
            // just set.
            LoadTextList();
        }

        #endregion

        #region Load Localization Text
        /// <summary>
        /// Replaces the designer captions with strings from SystemControl. If the text list fails
        /// to load, the English designer captions stay. The InvokeRequired branch performs the same
        /// assignments on the form's own thread when the call comes from another thread.
        /// </summary>
        private void LoadTextList()
        {
            if (SystemControl.LoadTextList() == false)
                return;

            if (this.InvokeRequired)
                this.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    this.Text = SystemControl.GetText(StringID.TXT_CHANGE_PASSWARD_TITLE);
                    lblAccountSelect.Text = SystemControl.GetText(StringID.TXT_ACCOUNT);
                    lbCurrentPwd.Text = SystemControl.GetText(StringID.TXT_CURRENT_PASSWARD);
                    lbNewPwd.Text = SystemControl.GetText(StringID.TXT_NEW_PASSWARD);
                    lbConfirmNewPwd.Text = SystemControl.GetText(StringID.TXT_CONFIRM_NEW_PASSWARD);
                    btnOK.Text = SystemControl.GetText(StringID.TXT_OK);
                    btnClose.Text = SystemControl.GetText(StringID.TXT_CLOSE);
                }));
            else
            {
                this.Text = SystemControl.GetText(StringID.TXT_CHANGE_PASSWARD_TITLE);
                lblAccountSelect.Text = SystemControl.GetText(StringID.TXT_ACCOUNT);
                lbCurrentPwd.Text = SystemControl.GetText(StringID.TXT_CURRENT_PASSWARD);
                lbNewPwd.Text = SystemControl.GetText(StringID.TXT_NEW_PASSWARD);
                lbConfirmNewPwd.Text = SystemControl.GetText(StringID.TXT_CONFIRM_NEW_PASSWARD);
                btnOK.Text = SystemControl.GetText(StringID.TXT_OK);
                btnClose.Text = SystemControl.GetText(StringID.TXT_CLOSE);
            }
        }
        #endregion


        #region Window Event
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The owner must be a PropertiesForm. A null owner makes OK do nothing, and an owner
            // of any other type makes this cast throw.
            PropertiesForm parent = (PropertiesForm)Owner;

            if (parent == null)
                return;

            string account = this.cbAccountSelect.Text;
            string encryptedPwd = "";
            // Only the exact text "user" selects the user account; any other selection, including
            // "admin", is handled as admin.
            if (account.Equals("user"))
                encryptedPwd = parent.OriginalUserPassword;
            else
                encryptedPwd = parent.OriginalAdminPassword;

            // Stored passwords are kept encrypted, so the stored one is decrypted and compared as
            // plain text with what was typed; a mismatch stops here.
            string decryptedPwd = MSLib.Utility.Encrypt.DecryptString(encryptedPwd);
            if (decryptedPwd != textCurrentPwd.Text)
            {
                MessageBox.Show(SystemControl.GetText(StringID.TXT_CURRPWDNOTMATCHED), "Recording Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The checks run in the order current password, confirmation, strength. The first
            // failure shows a message and leaves the owner untouched.
            if (textNewPwd.Text != textConfirmNewPwd.Text)
            {
                MessageBox.Show(SystemControl.GetText(StringID.TXT_PWDREQUESTNOTANCHED), "Recording Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            SecurityManager.PasswordStrength passwordStrength = SecurityManager.CheckPasswordStrength(textNewPwd.Text);
            CommonLib.Control.NVRUtil.OutputDebugString(5, this, string.Format("[ServiceManager] CheckPasswordStrength() return [{0}]", passwordStrength));
            // Anything short of HighSecurity, which passes every check, is refused, and the
            // operator is shown the guide lines.
            if (passwordStrength < SecurityManager.PasswordStrength.HighSecurity)
            {
                MessageBox.Show(SystemControl.GetText(StringID.TXT_PASSWORD_GUIDE_TITLE)
                    + "\n\n- " + SystemControl.GetText(StringID.TXT_PASSWORD_GUIDE_LINE1)
                    + "\n- " + SystemControl.GetText(StringID.TXT_PASSWORD_GUIDE_LINE2)
                    + "\n- " + SystemControl.GetText(StringID.TXT_PASSWORD_GUIDE_LINE3)
                    + "\n- " + SystemControl.GetText(StringID.TXT_PASSWORD_GUIDE_LINE4)
                    + "\n- " + SystemControl.GetText(StringID.TXT_PASSWORD_GUIDE_LINE6), "Recording Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The owner receives the new password already encrypted, and targetAccount tells it
            // which of the two accounts was changed.
            if (account.Equals("user"))
                parent.UserPassword = MSLib.Utility.Encrypt.EncryptString(textNewPwd.Text);
            else
                parent.AdminPassword = MSLib.Utility.Encrypt.EncryptString(textNewPwd.Text);

            parent.targetAccount = account;
            this.Close();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key pressed with Ctrl held, such as Ctrl+V or Ctrl+C, is suppressed so it never
            // reaches the box.
            if (e.Control == true)
            {
                e.SuppressKeyPress = true;
                // BeginInvoke defers the modal error box until the key event has finished being
                // handled.
                this.BeginInvoke(new System.Action(() =>
                {
                    MessageBox.Show(SystemControl.GetText(StringID.TXT_INVALID_CHAR), "Recording Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }
        }
        #endregion

        private void ChangePasswordForm_Load(object sender, EventArgs e)
        {
            // Index 0 is "admin", the first item the designer adds, so the dialog opens on the
            // admin account.
            this.cbAccountSelect.SelectedIndex = 0;
        }
    }
}
