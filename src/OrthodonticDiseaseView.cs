/*
 * Shows one SiteUnit inside a captioned group box. SetSites stores the unit and invalidates the
 * label. The label's Paint handler then draws it through a RenderRegion built from the control's
 * font. That RenderRegion is created in OnLoad, so drawing a unit depends on OnLoad having run
 * first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public partial class OrthodonticDiseaseView :UserControl
    {

        private SiteUnit _su = null;
        private RenderRegion renderRegion;
        public OrthodonticDiseaseView()
        {
            InitializeComponent();

        }

        /// <summary>
        /// タイトルバー表記テキスト
        /// </summary>
        public string Title
        {
            get
            {
                return _gb.Text;
            }
            set
            {
                _gb.Text = value;
            }
        }
      
        /// <summary>
        /// 傷病名の設定
        /// </summary>
        public void SetSites(SiteUnit su)
        {
            // The label is invalidated so that it shows the new value.
            _su = su;
            _laDisease.Invalidate();

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Uses the font in effect at load time, so later font changes do not reach the
            // renderer.
            renderRegion = new RenderRegion(this.Font);

        }


        private void _laDisease_Paint(object sender, PaintEventArgs e)
        {
            SolidBrush sd = new SolidBrush(_laDisease.BackColor);
            Rectangle r = _laDisease.ClientRectangle;
            if (_su != null)
            {
                SiteUnitCollection ss = new SiteUnitCollection();
                // The drawn unit is built from the stored one with its teeth cleared, so the
                // render shows the unit without any teeth.
                SiteUnit sh = new SiteUnit(_su);
                sh.Teeth.Clear();
                ss.Add(sh);

                renderRegion.Draw(e.Graphics, ss, Brushes.Black, Pens.Black, r, false, KarteRenderType.Render);

                // Returning here skips the background fill, leaving RenderRegion to paint the
                // rectangle.
                return;
            }
            // With no unit set, the label is only filled with its back color.
            e.Graphics.FillRectangle(sd, r);
        }


    }
}
