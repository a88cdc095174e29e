/*
 * Builds the designer controls, then turns on DevExpress skinning for ordinary and MDI forms.
 * Finally it stores Shadow in FormBorderEffect, a property backed by a plain field.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using RenlaNo;
using RenlaNo.HastaKabul;

namespace RenlaNo
{
    public partial class HastaKabulForm : Form
    {
        DevExpress.XtraEditors.FormBorderEffect formBorderEffect;
        public HastaKabulForm()
        {
            InitializeComponent();
            // Skinning is switched on after InitializeComponent, so the controls already exist
            // when skins are enabled.
            DevExpress.Skins.SkinManager.EnableFormSkins();
            DevExpress.Skins.SkinManager.EnableMdiFormSkins();
            this.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Shadow;
        }

        private void HastaKabulForm_Load(object sender, EventArgs e)
        {

        }

        public FormBorderEffect FormBorderEffect
        {
            get
            {
                return formBorderEffect;
            }
            set
            {
                formBorderEffect = value;
            }
        }
    }
}
