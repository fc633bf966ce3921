namespace TalreNex
{
    partial class Import : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        #region Variables
        internal Microsoft.Office.Tools.Ribbon.RibbonTab tab1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Btn_Import;
        #endregion
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Import()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Import));
            this.tab1 = this.Factory.CreateRibbonTab();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.Btn_Import = this.Factory.CreateRibbonButton();
            this.tab1.SuspendLayout();
            this.group1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab1
            // 
            this.tab1.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tab1.Groups.Add(this.group1);
            this.tab1.Label = "TalreNex";
            this.tab1.Name = "tab1";
            // 
            // group1
            // 
            this.group1.Items.Add(this.Btn_Import);
            this.group1.Label = "TalreNex";
            this.group1.Name = "group1";
            // 
            // Btn_Import
            // 
            this.Btn_Import.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Import.Image")));
            this.Btn_Import.Label = "Import";
            this.Btn_Import.Name = "Btn_Import";
            this.Btn_Import.ScreenTip = "Import";
            this.Btn_Import.ShowImage = true;
            this.Btn_Import.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Btn_Import_Click);
            // 
            // Import
            // 
            this.Name = "Import";
            this.RibbonType = "Microsoft.Word.Document";
            this.Tabs.Add(this.tab1);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.Import_Load);
            this.tab1.ResumeLayout(false);
            this.tab1.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }

    partial class ThisRibbonCollection
    {
        internal Import Import
        {
            get { return this.GetRibbon<Import>(); }
        }
    }
}
