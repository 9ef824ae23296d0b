/*
 * A small bar that shows a bulls-and-cows score as vertical strokes. Each bull draws a coral
 * stroke and each cow a shorter gold stroke after the bulls; when both counts are zero, a single
 * white horizontal line is drawn instead. The width comes from CWord.Length so that a full score
 * fits. SetMark changes the counts and rejects negative counts and totals larger than the word
 * length.
 */
namespace BCLib
{
    public class CMark : System.Windows.Forms.Control
    {
        /// <summary>
        /// Horizontal space taken by one stroke, in pixels.
        /// </summary>
        public const int singleWidth = 3;

        protected CWord.BullsCowsCount mMark;

        protected System.Drawing.Bitmap bg;
		  
        protected System.Drawing.Color[] colors = new System.Drawing.Color[] { System.Drawing.Color.Coral, System.Drawing.Color.Gold, System.Drawing.Color.White };

        public CMark(System.Windows.Forms.Control panel): base()
        {
            InitializeComponent();
            mMark.mBulls = 0;
            mMark.mCows = 0;
            // With Length 5 this gives 3 × 5 + 4 = 19 pixels.
            Width = singleWidth * CWord.Length + 4;
            Height = 12;
            // Adds itself to the panel, so the caller does not add it again.
            panel.Controls.Add(this);

            bg = new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("BCLib.markbg.bmp"));
		  }
		  //----------------------------------------------
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.DrawImage(bg, 0, 0);
            if(mMark.mBulls + mMark.mCows == 0)
            {
                System.Drawing.Pen pen = new System.Drawing.Pen(colors[2]);
                e.Graphics.DrawLine(pen, 4, Height / 2, Width - 4, Height / 2);
                pen.Dispose();
                return;
            }
			  // Bull i is drawn at x = 2 + 3i, and the cows continue after the bulls. For example,
			  // 2 bulls and 1 cow put the bulls at x 2 and 5 and the cow at x 8.
			  for(int i = 0; i < mMark.mBulls; i++)
                DrawBull(e.Graphics, new System.Drawing.Point(2 + i * singleWidth, 0));
			  for(int i = mMark.mBulls; i < mMark.mBulls + mMark.mCows; i++)
                DrawCow(e.Graphics, new System.Drawing.Point(2 + i* singleWidth, 0));
        }
		  //--------------------------------------------
        protected void DrawBull(System.Drawing.Graphics g, System.Drawing.Point p)
        {
            System.Drawing.Pen pen = new System.Drawing.Pen(colors[0]);
            // Two one-pixel lines make a 2-pixel-wide stroke from y 2 to Height − 3; the cow
            // stroke runs one pixel shorter at each end.
            g.DrawLine(pen, p.X + 1, p.Y + 2, p.X + 1, p.Y + Height - 3);
            g.DrawLine(pen, p.X + 2, p.Y + 2, p.X + 2, p.Y + Height - 3);
            pen.Dispose();
        }
		  //---------------------------------------------
        protected void DrawCow(System.Drawing.Graphics g, System.Drawing.Point p)
        {
            System.Drawing.Pen pen = new System.Drawing.Pen(colors[1]);
            g.DrawLine(pen, p.X + 1, p.Y + 3, p.X + 1, p.Y + Height - 4);
            g.DrawLine(pen, p.X + 2, p.Y + 3, p.X + 2, p.Y + Height - 4);
            pen.Dispose();
        }
		  //------------------------------------------------
        public CWord.BullsCowsCount GetMark()
        {
            return mMark;
        }

        public bool SetMark(int Bulls, int Cows)
        {
			  // For example, (3, 3) with Length 5 returns false and keeps the old mark and
			  // drawing.
			  if(Bulls >= 0 && Cows >= 0 &&  Bulls + Cows <= CWord.Length)
			  {
					mMark.mBulls = Bulls;
					mMark.mCows = Cows;
					Invalidate();
					return true;
			  }
			  return false;
        }	  
        
        public bool SetMark(CWord.BullsCowsCount Mark)
        {
            return SetMark(Mark.mBulls, Mark.mCows);
        }

        private void InitializeComponent()
        {
        }
    }//CMark
}
