#region Using directives

using System.Security.Cryptography.X509Certificates;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Styx.Controls.CertificateCheck
{
	/// <summary>
	/// Стандартный (базовый) элемент управления для проверки сертификата на доверие. 
	/// </summary>
	public class CertificateCheckControl :UserControl
	{
		#region Components

		private System.ComponentModel.IContainer components;
		private GroupBox groupBox3;
        private Label label4;
        private CheckBox chkIgnoreRootRevocationUnknown;
        private CheckBox chkIgnoreCertificateAuthorityRevocationUnknown;
        private CheckBox chkIgnoreCtlSignerRevocationUnknown;
        private CheckBox chkIgnoreEndRevocationUnknown;
        private CheckBox chkIgnoreInvalidPolicy;
        private CheckBox chkIgnoreInvalidName;
        private CheckBox chkIgnoreWrongUsage;
        private CheckBox chkAllowUnknownCertificateAuthority;
        private CheckBox chkIgnoreInvalidBasicConstraints;
        private CheckBox chkIgnoreNotTimeNested;
        private CheckBox chkIgnoreCtlNotTimeValid;
        private CheckBox chkIgnoreNotTimeValid;
        private CheckBox chkAllFlags;
        private CheckBox chkNoFlag;
        private Label label3;
        private ComboBox cbRevocationMode;
        private Label label2;
        private Label label1;
        private ComboBox cbRevocationFlag;
        private ToolTip toolTip;

        #endregion

        #region Data
        private X509Certificate2 _cert;
        private X509Chain _workchain;
        private X509Chain _chain;
        private string[] _status;
        private bool _chainChange;


        [Category("Вход")]
        [Description("Cертификат для проверки")]
        public X509Certificate2 Certificate
        {
            get { return _cert; }
            set { _cert = value; }
        }

        [Description("Результат проверки с использованием политики")]
        [Category("Выход")]
        public string[] ChainStatus
        {
            get { return _status; }
            set { _status = value; }
        }
        #endregion

        #region Built-in

        /// <summary>
        /// Конструктор
        /// </summary>
		public CertificateCheckControl()
		{
			InitializeComponent();
		}

		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertificateCheckControl));
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.chkIgnoreRootRevocationUnknown = new System.Windows.Forms.CheckBox();
            this.chkIgnoreCertificateAuthorityRevocationUnknown = new System.Windows.Forms.CheckBox();
            this.chkIgnoreCtlSignerRevocationUnknown = new System.Windows.Forms.CheckBox();
            this.chkIgnoreEndRevocationUnknown = new System.Windows.Forms.CheckBox();
            this.chkIgnoreInvalidPolicy = new System.Windows.Forms.CheckBox();
            this.chkIgnoreInvalidName = new System.Windows.Forms.CheckBox();
            this.chkIgnoreWrongUsage = new System.Windows.Forms.CheckBox();
            this.chkAllowUnknownCertificateAuthority = new System.Windows.Forms.CheckBox();
            this.chkIgnoreInvalidBasicConstraints = new System.Windows.Forms.CheckBox();
            this.chkIgnoreNotTimeNested = new System.Windows.Forms.CheckBox();
            this.chkIgnoreCtlNotTimeValid = new System.Windows.Forms.CheckBox();
            this.chkIgnoreNotTimeValid = new System.Windows.Forms.CheckBox();
            this.chkAllFlags = new System.Windows.Forms.CheckBox();
            this.chkNoFlag = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbRevocationMode = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbRevocationFlag = new System.Windows.Forms.ComboBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.chkIgnoreRootRevocationUnknown);
            this.groupBox3.Controls.Add(this.chkIgnoreCertificateAuthorityRevocationUnknown);
            this.groupBox3.Controls.Add(this.chkIgnoreCtlSignerRevocationUnknown);
            this.groupBox3.Controls.Add(this.chkIgnoreEndRevocationUnknown);
            this.groupBox3.Controls.Add(this.chkIgnoreInvalidPolicy);
            this.groupBox3.Controls.Add(this.chkIgnoreInvalidName);
            this.groupBox3.Controls.Add(this.chkIgnoreWrongUsage);
            this.groupBox3.Controls.Add(this.chkAllowUnknownCertificateAuthority);
            this.groupBox3.Controls.Add(this.chkIgnoreInvalidBasicConstraints);
            this.groupBox3.Controls.Add(this.chkIgnoreNotTimeNested);
            this.groupBox3.Controls.Add(this.chkIgnoreCtlNotTimeValid);
            this.groupBox3.Controls.Add(this.chkIgnoreNotTimeValid);
            this.groupBox3.Controls.Add(this.chkAllFlags);
            this.groupBox3.Controls.Add(this.chkNoFlag);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.cbRevocationMode);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.cbRevocationFlag);
            this.groupBox3.Location = new System.Drawing.Point(3, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(439, 324);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Параметры проверки";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 123);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(233, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "При выполнении проверки НЕ учитывать, что:";
            // 
            // chkIgnoreRootRevocationUnknown
            // 
            this.chkIgnoreRootRevocationUnknown.AutoSize = true;
            this.chkIgnoreRootRevocationUnknown.Location = new System.Drawing.Point(37, 299);
            this.chkIgnoreRootRevocationUnknown.Name = "chkIgnoreRootRevocationUnknown";
            this.chkIgnoreRootRevocationUnknown.Size = new System.Drawing.Size(171, 17);
            this.chkIgnoreRootRevocationUnknown.TabIndex = 18;
            this.chkIgnoreRootRevocationUnknown.Text = "Корневой отзыв неизвестен";
            this.toolTip.SetToolTip(this.chkIgnoreRootRevocationUnknown, "При проверке сертификата не учитывать, что корневой отзыв неизвестен");
            this.chkIgnoreRootRevocationUnknown.UseVisualStyleBackColor = true;
            this.chkIgnoreRootRevocationUnknown.CheckedChanged += new System.EventHandler(this.chkIgnoreRootRevocationUnknown_CheckedChanged);
            // 
            // chkIgnoreCertificateAuthorityRevocationUnknown
            // 
            this.chkIgnoreCertificateAuthorityRevocationUnknown.AutoSize = true;
            this.chkIgnoreCertificateAuthorityRevocationUnknown.Location = new System.Drawing.Point(37, 285);
            this.chkIgnoreCertificateAuthorityRevocationUnknown.Name = "chkIgnoreCertificateAuthorityRevocationUnknown";
            this.chkIgnoreCertificateAuthorityRevocationUnknown.Size = new System.Drawing.Size(235, 17);
            this.chkIgnoreCertificateAuthorityRevocationUnknown.TabIndex = 17;
            this.chkIgnoreCertificateAuthorityRevocationUnknown.Text = "Отзыв центра сертификации неизвестен";
            this.toolTip.SetToolTip(this.chkIgnoreCertificateAuthorityRevocationUnknown, "При проверке сертификата не учитывать, что отзыв центра сертификации неизвестен");
            this.chkIgnoreCertificateAuthorityRevocationUnknown.UseVisualStyleBackColor = true;
            this.chkIgnoreCertificateAuthorityRevocationUnknown.CheckedChanged += new System.EventHandler(this.chkIgnoreCertificateAuthorityRevocationUnknown_CheckedChanged);
            // 
            // chkIgnoreCtlSignerRevocationUnknown
            // 
            this.chkIgnoreCtlSignerRevocationUnknown.AutoSize = true;
            this.chkIgnoreCtlSignerRevocationUnknown.Location = new System.Drawing.Point(37, 270);
            this.chkIgnoreCtlSignerRevocationUnknown.Name = "chkIgnoreCtlSignerRevocationUnknown";
            this.chkIgnoreCtlSignerRevocationUnknown.Size = new System.Drawing.Size(385, 17);
            this.chkIgnoreCtlSignerRevocationUnknown.TabIndex = 16;
            this.chkIgnoreCtlSignerRevocationUnknown.Text = "Отзыв подписавшего список доверия сертификатов (CTL) неизвестен";
            this.toolTip.SetToolTip(this.chkIgnoreCtlSignerRevocationUnknown, "При проверке сертификата не учитывать, что отзыв подписавшего список доверия серт" +
        "ификатов (CTL) неизвестен");
            this.chkIgnoreCtlSignerRevocationUnknown.UseVisualStyleBackColor = true;
            this.chkIgnoreCtlSignerRevocationUnknown.CheckedChanged += new System.EventHandler(this.chkIgnoreCtlSignerRevocationUnknown_CheckedChanged);
            // 
            // chkIgnoreEndRevocationUnknown
            // 
            this.chkIgnoreEndRevocationUnknown.AutoSize = true;
            this.chkIgnoreEndRevocationUnknown.Location = new System.Drawing.Point(37, 256);
            this.chkIgnoreEndRevocationUnknown.Name = "chkIgnoreEndRevocationUnknown";
            this.chkIgnoreEndRevocationUnknown.Size = new System.Drawing.Size(245, 17);
            this.chkIgnoreEndRevocationUnknown.TabIndex = 15;
            this.chkIgnoreEndRevocationUnknown.Text = "Отзыв конечного сертификата неизвестен";
            this.toolTip.SetToolTip(this.chkIgnoreEndRevocationUnknown, "При проверке сертификата не учитывать, что отзыв конечного сертификата (сертифика" +
        "та пользователя) неизвестен");
            this.chkIgnoreEndRevocationUnknown.UseVisualStyleBackColor = true;
            this.chkIgnoreEndRevocationUnknown.CheckedChanged += new System.EventHandler(this.chkIgnoreEndRevocationUnknown_CheckedChanged);
            // 
            // chkIgnoreInvalidPolicy
            // 
            this.chkIgnoreInvalidPolicy.AutoSize = true;
            this.chkIgnoreInvalidPolicy.Location = new System.Drawing.Point(37, 243);
            this.chkIgnoreInvalidPolicy.Name = "chkIgnoreInvalidPolicy";
            this.chkIgnoreInvalidPolicy.Size = new System.Drawing.Size(246, 17);
            this.chkIgnoreInvalidPolicy.TabIndex = 14;
            this.chkIgnoreInvalidPolicy.Text = "Сертификат имеет недопустимую политику";
            this.toolTip.SetToolTip(this.chkIgnoreInvalidPolicy, "При проверке сертификата не учитывать, что сертификат имеет недопустимую   полити" +
        "ку");
            this.chkIgnoreInvalidPolicy.UseVisualStyleBackColor = true;
            this.chkIgnoreInvalidPolicy.CheckedChanged += new System.EventHandler(this.chkIgnoreInvalidPolicy_CheckedChanged);
            // 
            // chkIgnoreInvalidName
            // 
            this.chkIgnoreInvalidName.AutoSize = true;
            this.chkIgnoreInvalidName.Location = new System.Drawing.Point(37, 228);
            this.chkIgnoreInvalidName.Name = "chkIgnoreInvalidName";
            this.chkIgnoreInvalidName.Size = new System.Drawing.Size(219, 17);
            this.chkIgnoreInvalidName.TabIndex = 13;
            this.chkIgnoreInvalidName.Text = "Сертификат имеет недопустимое имя";
            this.toolTip.SetToolTip(this.chkIgnoreInvalidName, "При проверке сертификата не учитывать, что сертификат имеет недопустимое имя");
            this.chkIgnoreInvalidName.UseVisualStyleBackColor = true;
            this.chkIgnoreInvalidName.CheckedChanged += new System.EventHandler(this.chkIgnoreInvalidName_CheckedChanged);
            // 
            // chkIgnoreWrongUsage
            // 
            this.chkIgnoreWrongUsage.AutoSize = true;
            this.chkIgnoreWrongUsage.Location = new System.Drawing.Point(37, 214);
            this.chkIgnoreWrongUsage.Name = "chkIgnoreWrongUsage";
            this.chkIgnoreWrongUsage.Size = new System.Drawing.Size(292, 17);
            this.chkIgnoreWrongUsage.TabIndex = 12;
            this.chkIgnoreWrongUsage.Text = "Сертификат был выдан не текущему  пользователю";
            this.toolTip.SetToolTip(this.chkIgnoreWrongUsage, "При проверке сертификата не учитывать, что сертификат был выдан не текущему  поль" +
        "зователю");
            this.chkIgnoreWrongUsage.UseVisualStyleBackColor = true;
            this.chkIgnoreWrongUsage.CheckedChanged += new System.EventHandler(this.chkIgnoreWrongUsage_CheckedChanged);
            // 
            // chkAllowUnknownCertificateAuthority
            // 
            this.chkAllowUnknownCertificateAuthority.AutoSize = true;
            this.chkAllowUnknownCertificateAuthority.Location = new System.Drawing.Point(37, 199);
            this.chkAllowUnknownCertificateAuthority.Name = "chkAllowUnknownCertificateAuthority";
            this.chkAllowUnknownCertificateAuthority.Size = new System.Drawing.Size(227, 17);
            this.chkAllowUnknownCertificateAuthority.TabIndex = 11;
            this.chkAllowUnknownCertificateAuthority.Text = "Неизвестный центр сертификации (ЦС)";
            this.toolTip.SetToolTip(this.chkAllowUnknownCertificateAuthority, "Не учитывать, что цепочку нельзя проверить из-за неизвестного центра сертификаци" +
        "и (ЦС)");
            this.chkAllowUnknownCertificateAuthority.UseVisualStyleBackColor = true;
            this.chkAllowUnknownCertificateAuthority.CheckedChanged += new System.EventHandler(this.chkAllowUnknownCertificateAuthority_CheckedChanged);
            // 
            // chkIgnoreInvalidBasicConstraints
            // 
            this.chkIgnoreInvalidBasicConstraints.AutoSize = true;
            this.chkIgnoreInvalidBasicConstraints.Location = new System.Drawing.Point(37, 184);
            this.chkIgnoreInvalidBasicConstraints.Name = "chkIgnoreInvalidBasicConstraints";
            this.chkIgnoreInvalidBasicConstraints.Size = new System.Drawing.Size(216, 17);
            this.chkIgnoreInvalidBasicConstraints.TabIndex = 10;
            this.chkIgnoreInvalidBasicConstraints.Text = "Основные ограничения недопустимы";
            this.toolTip.SetToolTip(this.chkIgnoreInvalidBasicConstraints, "При проверке сертификата не учитывать, что основные ограничения недопустимы");
            this.chkIgnoreInvalidBasicConstraints.UseVisualStyleBackColor = true;
            this.chkIgnoreInvalidBasicConstraints.CheckedChanged += new System.EventHandler(this.chkIgnoreInvalidBasicConstraints_CheckedChanged);
            // 
            // chkIgnoreNotTimeNested
            // 
            this.chkIgnoreNotTimeNested.AutoSize = true;
            this.chkIgnoreNotTimeNested.Location = new System.Drawing.Point(37, 169);
            this.chkIgnoreNotTimeNested.Name = "chkIgnoreNotTimeNested";
            this.chkIgnoreNotTimeNested.Size = new System.Drawing.Size(271, 17);
            this.chkIgnoreNotTimeNested.TabIndex = 9;
            this.chkIgnoreNotTimeNested.Text = "Невложенность сроков действия сертификатов";
            this.toolTip.SetToolTip(this.chkIgnoreNotTimeNested, resources.GetString("chkIgnoreNotTimeNested.ToolTip"));
            this.chkIgnoreNotTimeNested.UseVisualStyleBackColor = true;
            this.chkIgnoreNotTimeNested.CheckedChanged += new System.EventHandler(this.chkIgnoreNotTimeNested_CheckedChanged);
            // 
            // chkIgnoreCtlNotTimeValid
            // 
            this.chkIgnoreCtlNotTimeValid.AutoSize = true;
            this.chkIgnoreCtlNotTimeValid.Location = new System.Drawing.Point(37, 154);
            this.chkIgnoreCtlNotTimeValid.Name = "chkIgnoreCtlNotTimeValid";
            this.chkIgnoreCtlNotTimeValid.Size = new System.Drawing.Size(128, 17);
            this.chkIgnoreCtlNotTimeValid.TabIndex = 8;
            this.chkIgnoreCtlNotTimeValid.Text = "Истекший срок CRL";
            this.toolTip.SetToolTip(this.chkIgnoreCtlNotTimeValid, "При проверке сертификата не учитывать, что список доверия сертификатов  (CTL) нед" +
        "ействителен, например, из-за истечения срока действия списка доверия сертифика" +
        "тов");
            this.chkIgnoreCtlNotTimeValid.UseVisualStyleBackColor = true;
            this.chkIgnoreCtlNotTimeValid.CheckedChanged += new System.EventHandler(this.chkIgnoreCtlNotTimeValid_CheckedChanged);
            // 
            // chkIgnoreNotTimeValid
            // 
            this.chkIgnoreNotTimeValid.AutoSize = true;
            this.chkIgnoreNotTimeValid.Location = new System.Drawing.Point(37, 139);
            this.chkIgnoreNotTimeValid.Name = "chkIgnoreNotTimeValid";
            this.chkIgnoreNotTimeValid.Size = new System.Drawing.Size(199, 17);
            this.chkIgnoreNotTimeValid.TabIndex = 7;
            this.chkIgnoreNotTimeValid.Text = "Сертификаты с истекшим сроком";
            this.toolTip.SetToolTip(this.chkIgnoreNotTimeValid, "При проверке сертификата не учитывать сертификаты в цепочке,  которые недействите" +
        "льны, так как срок их действия истек или не наступил");
            this.chkIgnoreNotTimeValid.UseVisualStyleBackColor = true;
            this.chkIgnoreNotTimeValid.CheckedChanged += new System.EventHandler(this.chkIgnoreNotTimeValid_CheckedChanged);
            // 
            // chkAllFlags
            // 
            this.chkAllFlags.AutoSize = true;
            this.chkAllFlags.Location = new System.Drawing.Point(120, 103);
            this.chkAllFlags.Name = "chkAllFlags";
            this.chkAllFlags.Size = new System.Drawing.Size(79, 17);
            this.chkAllFlags.TabIndex = 6;
            this.chkAllFlags.Text = "Все флаги";
            this.toolTip.SetToolTip(this.chkAllFlags, "Включены все флаги, относящиеся к проверке");
            this.chkAllFlags.UseVisualStyleBackColor = true;
            this.chkAllFlags.CheckedChanged += new System.EventHandler(this.chkAllFlags_CheckedChanged);
            // 
            // chkNoFlag
            // 
            this.chkNoFlag.AutoSize = true;
            this.chkNoFlag.Location = new System.Drawing.Point(9, 104);
            this.chkNoFlag.Name = "chkNoFlag";
            this.chkNoFlag.Size = new System.Drawing.Size(85, 17);
            this.chkNoFlag.TabIndex = 5;
            this.chkNoFlag.Text = "Нет флагов";
            this.toolTip.SetToolTip(this.chkNoFlag, "Не включены флаги, относящиеся к проверке");
            this.chkNoFlag.UseVisualStyleBackColor = true;
            this.chkNoFlag.CheckedChanged += new System.EventHandler(this.chkNoFlag_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(140, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Флаги  проверки доверия";
            // 
            // cbRevocationMode
            // 
            this.cbRevocationMode.FormattingEnabled = true;
            this.cbRevocationMode.Items.AddRange(new object[] {
            "Проверка отзыва сертификата не выполняется",
            "Проверка выполняется с помощью CRL с подключением к сети",
            "Проверка выполняется с помощью кэшированного CRL"});
            this.cbRevocationMode.Location = new System.Drawing.Point(6, 64);
            this.cbRevocationMode.MaxDropDownItems = 3;
            this.cbRevocationMode.Name = "cbRevocationMode";
            this.cbRevocationMode.Size = new System.Drawing.Size(424, 21);
            this.cbRevocationMode.TabIndex = 3;
            this.toolTip.SetToolTip(this.cbRevocationMode, "Выберите режим проверки доверия к сертификату из списка");
            this.cbRevocationMode.SelectedIndexChanged += new System.EventHandler(this.cbRevocationMode_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(133, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Режим проверки отзыва";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(126, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Флаг проверки отзыва";
            // 
            // cbRevocationFlag
            // 
            this.cbRevocationFlag.FormattingEnabled = true;
            this.cbRevocationFlag.Items.AddRange(new object[] {
            "Только конечный сертификат пользователя",
            "Вся цепочка сертификатов",
            "Вся цепочка сертификатов, за исключением корневого"});
            this.cbRevocationFlag.Location = new System.Drawing.Point(9, 28);
            this.cbRevocationFlag.MaxDropDownItems = 3;
            this.cbRevocationFlag.Name = "cbRevocationFlag";
            this.cbRevocationFlag.Size = new System.Drawing.Size(424, 21);
            this.cbRevocationFlag.TabIndex = 0;
            this.toolTip.SetToolTip(this.cbRevocationFlag, "Выберите флаг проверки доверия к сертификату из списка");
            this.cbRevocationFlag.SelectedIndexChanged += new System.EventHandler(this.cbRevocationFlag_SelectedIndexChanged);
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            this.toolTip.ToolTipTitle = "Справка проверки сертификатов";
            // 
            // CertificateCheckControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Name = "CertificateCheckControl";
            this.Size = new System.Drawing.Size(446, 333);
            this.Load += new System.EventHandler(this.CertificateCheckControl_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Загрузка элемента управления
        /// </summary>
        private void CertificateCheckControl_Load(object sender, EventArgs e)
        {
            _chain = new X509Chain();
            _chain.ChainPolicy.RevocationFlag = X509RevocationFlag.ExcludeRoot;
            cbRevocationFlag.SelectedIndex = 2;
            _chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
            cbRevocationMode.SelectedIndex = 1;
            _chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 0, 30);
            _chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
            chkNoFlag.Checked = true;
        }

        #region Manual event handlers

        /// <summary>
        /// Включить/выключить все галочки полей выбора Флаги проверки доверия
        /// в зависимости от того, стоит ли галочка "нет флагов"
        /// </summary>
        private void chkNoFlag_CheckedChanged(object sender, EventArgs e)
        {
            SwitchAllFlags(!chkNoFlag.Checked);
            OffAllFlags();
            //если галочка выбора стоит, "все флаги" становятся недоступны
            chkAllFlags.Enabled = !chkNoFlag.Checked;
            if (!chkNoFlag.Checked)
                return;

            _chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
            _chainChange = true;
        }

        private void chkAllFlags_CheckedChanged(object sender, EventArgs e)
        {
            SwitchAllFlags(!chkAllFlags.Checked);
            OffAllFlags();
            chkNoFlag.Enabled = !chkAllFlags.Checked;
            _chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
            if (!chkAllFlags.Checked)
                return;

            _chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllFlags;
            _chainChange = true;
        }

        private void chkIgnoreNotTimeValid_CheckedChanged(object sender, EventArgs e)
        {
            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags & ~X509VerificationFlags.IgnoreNotTimeValid;
            if (!chkIgnoreNotTimeValid.Checked)
                return;

            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags | X509VerificationFlags.IgnoreNotTimeValid;
            _chainChange = true;
        }

        private void chkIgnoreCtlNotTimeValid_CheckedChanged(object sender, EventArgs e)
        {
            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags & ~X509VerificationFlags.IgnoreCtlNotTimeValid;
            if (!chkIgnoreCtlNotTimeValid.Checked)
                return;

            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags | X509VerificationFlags.IgnoreCtlNotTimeValid;
            _chainChange = true;
        }

        private void chkIgnoreNotTimeNested_CheckedChanged(object sender, EventArgs e)
        {
            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags & ~X509VerificationFlags.IgnoreNotTimeNested;
            if (!chkIgnoreNotTimeNested.Checked)
                return;

            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags | X509VerificationFlags.IgnoreNotTimeNested;
            _chainChange = true;
        }

        private void chkIgnoreInvalidBasicConstraints_CheckedChanged(object sender, EventArgs e)
        {
            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags & ~X509VerificationFlags.IgnoreInvalidBasicConstraints;
            if (!chkIgnoreInvalidBasicConstraints.Checked)
                return;

            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags | X509VerificationFlags.IgnoreInvalidBasicConstraints;
            _chainChange = true;
        }

        private void chkAllowUnknownCertificateAuthority_CheckedChanged(object sender, EventArgs e)
        {
            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags & ~X509VerificationFlags.AllowUnknownCertificateAuthority;
            if (!chkAllowUnknownCertificateAuthority.Checked)
                return;

            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags | X509VerificationFlags.AllowUnknownCertificateAuthority;
            _chainChange = true;
        }

        private void chkIgnoreWrongUsage_CheckedChanged(object sender, EventArgs e)
        {
            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags & ~X509VerificationFlags.IgnoreWrongUsage;
            if (!chkIgnoreWrongUsage.Checked)
                return;

            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags | X509VerificationFlags.IgnoreWrongUsage;
            _chainChange = true;
        }

        private void chkIgnoreInvalidName_CheckedChanged(object sender, EventArgs e)
        {
            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags & ~X509VerificationFlags.IgnoreInvalidName;
            if (!chkIgnoreInvalidName.Checked)
                return;

            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags | X509VerificationFlags.IgnoreInvalidName;
            _chainChange = true;
        }

        private void chkIgnoreInvalidPolicy_CheckedChanged(object sender, EventArgs e)
        {
            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags & ~X509VerificationFlags.IgnoreInvalidPolicy;
            if (!chkIgnoreInvalidPolicy.Checked)
                return;

            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags | X509VerificationFlags.IgnoreInvalidPolicy;
            _chainChange = true;
        }

        private void chkIgnoreEndRevocationUnknown_CheckedChanged(object sender, EventArgs e)
        {
            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags & ~X509VerificationFlags.IgnoreEndRevocationUnknown;
            if (!chkIgnoreEndRevocationUnknown.Checked)
                return;

            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags | X509VerificationFlags.IgnoreEndRevocationUnknown;
            _chainChange = true;
        }

        private void chkIgnoreCtlSignerRevocationUnknown_CheckedChanged(object sender, EventArgs e)
        {
            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags & ~X509VerificationFlags.IgnoreCtlSignerRevocationUnknown;
            if (!chkIgnoreCtlSignerRevocationUnknown.Checked)
                return;

            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags | X509VerificationFlags.IgnoreCtlSignerRevocationUnknown;
            _chainChange = true;
        }

        private void chkIgnoreCertificateAuthorityRevocationUnknown_CheckedChanged(object sender, EventArgs e)
        {
            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags & ~X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown;
            if (!chkIgnoreCertificateAuthorityRevocationUnknown.Checked)
                return;

            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags | X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown;
            _chainChange = true;
        }

        private void chkIgnoreRootRevocationUnknown_CheckedChanged(object sender, EventArgs e)
        {
            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags & ~X509VerificationFlags.IgnoreRootRevocationUnknown;
            if (!chkIgnoreRootRevocationUnknown.Checked)
                return;

            _chain.ChainPolicy.VerificationFlags = _chain.ChainPolicy.VerificationFlags | X509VerificationFlags.IgnoreRootRevocationUnknown;
            _chainChange = true;
        }

        private void cbRevocationFlag_SelectedIndexChanged(Object sender, EventArgs e)
        {
            switch (cbRevocationFlag.SelectedIndex)
            {
                case 0: _chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EndCertificateOnly; break;
                case 1: _chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain; break;
                case 2: _chain.ChainPolicy.RevocationFlag = X509RevocationFlag.ExcludeRoot; break;
            }
            _chainChange = true;
        }

        private void cbRevocationMode_SelectedIndexChanged(Object sender, EventArgs e)
        {
            switch (cbRevocationMode.SelectedIndex)
            {
                case 0: _chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck; break;
                case 1: _chain.ChainPolicy.RevocationMode = X509RevocationMode.Online; break;
                case 2: _chain.ChainPolicy.RevocationMode = X509RevocationMode.Offline; break;
            }
            _chainChange = true;
        }

        #endregion



        #region My methods

        
        [Description("Простая проверка сертификата")]
        [Category("Проверка")]
        public bool Verify(X509Certificate2 cert)
        {
            return cert.Verify();
        }

        /// <summary>
        /// Проверить сертификат с использованием политик безопасности
        /// </summary>
        [Description("Проверка сертификата с использованием политики")]
        [Category("Проверка")]
        public bool VerifyChain(X509Certificate2 cert)
        {            
            //строим цепочку для выбранного сертификата. 
            bool Result = _chain.Build(cert);
            _status = new string[_chain.ChainStatus.Length];

            for (int i = 0; i < _chain.ChainStatus.Length; i++)
            {
                _status[i] = _chain.ChainStatus[i].Status.ToString();
            }
            return Result;
        }

        /// <summary>
        /// Доступность всех флагов проверки доверия в зависимости от установки
        /// состояния галочки выбора "все флаги" и "нет флагов"
        /// </summary>
        private void SwitchAllFlags(bool State)
        {
            chkIgnoreNotTimeValid.Enabled = State;
            chkIgnoreCtlNotTimeValid.Enabled = State;
            chkIgnoreNotTimeNested.Enabled = State;
            chkIgnoreInvalidBasicConstraints.Enabled = State;
            chkAllowUnknownCertificateAuthority.Enabled = State;
            chkIgnoreWrongUsage.Enabled = State;
            chkIgnoreInvalidName.Enabled = State;
            chkIgnoreInvalidPolicy.Enabled = State;
            chkIgnoreEndRevocationUnknown.Enabled = State;
            chkIgnoreCtlSignerRevocationUnknown.Enabled = State;
            chkIgnoreCertificateAuthorityRevocationUnknown.Enabled = State;
            chkIgnoreRootRevocationUnknown.Enabled = State;
        }

        /// <summary>
        /// Снять выделение всех флагов
        /// </summary>
        private void OffAllFlags()
        {
            chkIgnoreNotTimeValid.Checked = false;
            chkIgnoreCtlNotTimeValid.Checked = false;
            chkIgnoreNotTimeNested.Checked = false;
            chkIgnoreInvalidBasicConstraints.Checked = false;
            chkAllowUnknownCertificateAuthority.Checked = false;
            chkIgnoreWrongUsage.Checked = false;
            chkIgnoreInvalidName.Checked = false;
            chkIgnoreInvalidPolicy.Checked = false;
            chkIgnoreEndRevocationUnknown.Checked = false;
            chkIgnoreCtlSignerRevocationUnknown.Checked = false;
            chkIgnoreCertificateAuthorityRevocationUnknown.Checked = false;
            chkIgnoreRootRevocationUnknown.Checked = false;
        }
        #endregion
    }
}
