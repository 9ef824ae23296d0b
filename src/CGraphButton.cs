/*
 * A 16-pixel square button that draws one character in bold white over a background bitmap and
 * switches to a pressed bitmap while the mouse is down.
 */
namespace BCLib
{
	public class CGraphButton : System.Windows.Forms.Control 
	{
		private char mCaption;
		
		private System.Drawing.Bitmap bmp;
		private System.Drawing.Bitmap bmpa;
		private bool isDown = false;

		public CGraphButton(char Caption, int left, int top) : base()
		{
			mCaption = Caption;

			System.Reflection.Assembly ass = System.Reflection.Assembly.GetExecutingAssembly(); 
			// Each instance loads its own copy of both bitmaps from the assembly resources.
			bmp = new System.Drawing.Bitmap(ass.GetManifestResourceStream(@"BCLib.button.bmp"));
			bmpa = new System.Drawing.Bitmap(ass.GetManifestResourceStream(@"BCLib.buttona.bmp"));
			Width = CButton.side;
			Height = CButton.side;
			Top = top;
			Left = left;
		}
		//------------------------------------------------
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			// Neither mouse override calls the base method, so this control does not raise the
			// MouseDown or MouseUp events.
			isDown = true;
			Invalidate();
		}
		//------------------------------------------------
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			isDown = false;
			Invalidate();
		}
		//------------------------------------------------
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if(isDown)
				e.Graphics.DrawImage(bmpa, 0, 0);
			else
				e.Graphics.DrawImage(bmp, 0, 0);
			System.Drawing.Font f = new System.Drawing.Font("Verdana", 10, System.Drawing.FontStyle.Bold);
			// The character is drawn at a small fixed offset inside the bitmap.
			e.Graphics.DrawString(mCaption.ToString(), f,
				System.Drawing.Brushes.White, 
															3, -1);
			f.Dispose();
		}
	}
}
