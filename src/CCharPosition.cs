/*
 * A grid cell that shows one letter's verdict for one word position. It cycles noth → wrong → bull
 * on each release and draws the letter only in the bull state. It reuses CButton's letter and
 * alphabet bitmaps but keeps its own EPosStatus and pressed flag, and it overrides painting and
 * mouse handling so CButton's click handling is not reached from the mouse. A change through
 * PosStatus first goes to the grid's PosChanging handler, which may reduce it, and the stored
 * result is then reported through PosChanged.
 */
namespace BCLib
{
	public class CCharPosition: CButton
	{
		//------------------------------
		public enum EPosStatus {noth = 0, wrong, bull}
		//------------------------------
		protected EPosStatus mPosStatus = EPosStatus.noth;
		/// <summary>
		/// A separate pressed flag, because CButton's isDown is private.
		/// </summary>
		private bool isDown = false;
		//--------------------------------------------------------------
		public event CCharPosArray.PosChangingDelegate PosChanging;
		//--------------------------------------------------------------
		public event CSecret.PosChangedDelegate PosChanged;
		//--------------------------------------------------------------
		public CCharPosition(char Char, int Pos, CCharArray alfa): base(Char, Pos, alfa, EContainer.CharPos)
		{
		}
		//---------------------------------------
		public EPosStatus GetPrevPosStatus()
		{
			// Steps the cycle backward, so noth → bull, bull → wrong and wrong → noth.
			return (PosStatus == EPosStatus.noth) ? EPosStatus.bull : PosStatus - 1;
		}
		//---------------------------------------
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{   
			System.Drawing.Bitmap bmp = null;
			switch(PosStatus)
			{
				case EPosStatus.noth:
					bmp = (isDown) ? mAlphabet.notha : mAlphabet.noth; 
					e.Graphics.DrawImage(bmp, 0, 0);
					break;
				case EPosStatus.wrong:
					bmp = (isDown) ? mAlphabet.wronga : mAlphabet.wrong; 
					e.Graphics.DrawImage(bmp, 0, 0);
					break;
				case EPosStatus.bull:
					bmp = (isDown) ? mAlphabet.bulla : mAlphabet.bull;
					e.Graphics.DrawImage(bmp, 0, 0);
					
					System.Drawing.Font f = new System.Drawing.Font("Tahoma", 10);
					if(Char != CCharArray.errorChar)
						e.Graphics.DrawString(mAlphabet.GetChar(mCharIndex).ToString(), f,
							System.Drawing.Brushes.White, 
							3, -2);
					f.Dispose();
					break;
			}
		} 
		//----------------------------------------
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			isDown = true;
			Capture = true;
			Invalidate();
		}
		//---------------------------------------
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			isDown = false;
			Capture = false;
			// Incrementing bull gives a value past bull, which the setter wraps to noth.
			PosStatus++;
			Invalidate();
		}
		//---------------------------------------
		protected override void OnClick(System.EventArgs e)
		{			
		}
		//---------------------------------------
		public void SetPosStatusUnsafe(EPosStatus PosStatus)
		{
			// Stores the status without consulting the grid, raising PosChanged or repainting.
			mPosStatus = PosStatus;
		}
		//---------------------------------------
		public EPosStatus PosStatus
		{
			get{return mPosStatus;}
			set
			{
				if(value > EPosStatus.bull)
					value = EPosStatus.noth;
				// The handler's return value is what gets stored; for example, a bull request
				// comes back as noth when another bull shares its row or column.
				mPosStatus = PosChanging(mCharIndex, value, mPos);
				// Reports the final status, not the requested one.
				PosChanged(Char, mPosStatus, mPos); // Secret
			}
		}

	}//CCharPosition
}//BCLib
