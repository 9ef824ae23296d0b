/*
 * Keeps a square grid of CCharPosition cells, CWord.Length by CWord.Length. Each visible row
 * belongs to one letter currently marked cow, and each column to a word position. Rows appear
 * through the alphabet's CowAdded and go away through CowDeleted, packed so that rows 0 to
 * lineCount − 1 are the visible ones, with labels beside them naming their letters. Before a
 * cell's status changes, the cell calls OnPosChanging, which allows one bull per row and per
 * column and raises BullAdded or BullDeleted for the letter tiles.
 */
namespace BCLib 
{
	public class CCharPosArray
	{
		public delegate CCharPosition.EPosStatus PosChangingDelegate(int CharIndex, CCharPosition.EPosStatus PosStatus, int Pos);
		public delegate void CowAddedDelegate(char Char);
		public delegate void CowDeletedDelegate(char Char);
		//-----------------------------------------------
		private CCharPosition[,] mCharPosArray;
		
		/// <summary>
		/// Number of visible rows; they always occupy indexes 0 to lineCount − 1.
		/// </summary>
		private int lineCount = 0;
		//--------------
		private int mLeft = 0;
		private int mTop = 0;
		//-----------------------------------------------
		public event CButton.BullAddedDelegate BullAdded;
		public event CButton.BullDeletedDelegate BullDeleted;
		//-------------------------------------------
		public CCharPosArray(CCharArray alfa, CSecret secret, System.Windows.Forms.Control panel)
		{
			//-------------------------------
			mCharPosArray = new CCharPosition[CWord.Length, CWord.Length];
			for(int i = 0; i < CWord.Length; i++)
				for(int j = 0; j < CWord.Length; j++)
				{
					// All cells are created up front on the error letter and hidden; AddLine and
					// HideLine only reuse them.
					mCharPosArray[i, j] = new CCharPosition(CCharArray.errorChar, j, alfa);
					mCharPosArray[i, j].Hide();
					panel.Controls.Add(mCharPosArray[i, j]);
					mCharPosArray[i, j].PosChanging += new PosChangingDelegate(OnPosChanging);
					// Each cell's PosStatus setter calls both PosChanging and PosChanged, so both
					// are wired when the cell is created.
					mCharPosArray[i, j].PosChanged += secret.posDelegate;
				}

			// Going through the properties positions every cell.
			Left = 119;
			Top = 32;
			alfa.CowAdded += new CowAddedDelegate(OnCowAdded);
			alfa.CowDeleted += new CowDeletedDelegate(OnCowDeleted);
		}
		//---------------------------------
		public char GetChar(int Row)
		{
			if(Row >=0 && Row < lineCount)
				return mCharPosArray[Row, 0].Char;
			else
				return CCharArray.errorChar;
		}
		public int GetCount() {return lineCount;}
		//------------------------------------------------
		public void AddLine(char Char)
		{
			// When every row is in use, nothing is added, but the labels are still refreshed.
			if(lineCount < CWord.Length)
			{
				for(int i = 0; i < CWord.Length; i++)
				{
					mCharPosArray[lineCount, i].Char = Char;
					mCharPosArray[lineCount, i].Show();
				}
				lineCount++;
			}
			SetLabels();
		}
		//--------------------------------
		public void HideLine(char Char)
		{
			// Moves the letter's row to the end by swapping it with each next row, then hides the
			// last one. For example, with lineCount 3, hiding row 0 swaps rows (0,1) and then
			// (1,2), so the row ends up at index 2, lineCount drops to 2, and row 2 is hidden.
			int Row = GetRow(Char);
			if(Row == -1) return;
			for(int i = Row; i < lineCount - 1; i++)
				ExchangeLines(i, i + 1);
			lineCount--;
			
			for(int i = 0; i < CWord.Length; i++)
			{
				mCharPosArray[lineCount, i].Hide();
				// A bull cell is reset through PosStatus, which also raises PosChanged. Because
				// lineCount has already dropped, GetRow no longer finds this row, so OnPosChanging
				// returns noth without calling BullLogic. The other cells are reset directly and
				// raise nothing.
				if(mCharPosArray[lineCount, i].PosStatus == CCharPosition.EPosStatus.bull)
					mCharPosArray[lineCount, i].PosStatus = CCharPosition.EPosStatus.noth;
				else
					mCharPosArray[lineCount, i].SetPosStatusUnsafe(CCharPosition.EPosStatus.noth);
			}

			SetLabels();
		}
		//--------------------------------
		public void HideLine(int Row)
		{
			// Rows outside the visible range are ignored.
			if(Row >= 0 && Row < lineCount)
				HideLine(mCharPosArray[Row, 0].Char);
		}
		//--------------------------------
		protected void ExchangeLines(int line1, int line2)
		{
			char Char;
			CCharPosition.EPosStatus Stat;
			// Statuses move through SetPosStatusUnsafe, so swapping a bull neither triggers the
			// one-bull rules nor raises events partway through the swap.
			for(int i = 0; i < CWord.Length; i++)
			{
				Char = mCharPosArray[line1, i].Char;
				Stat = mCharPosArray[line1, i].PosStatus;

				mCharPosArray[line1, i].Char = mCharPosArray[line2, i].Char;
				mCharPosArray[line1, i].SetPosStatusUnsafe(mCharPosArray[line2, i].PosStatus);

				mCharPosArray[line2, i].Char = Char;
				mCharPosArray[line2, i].SetPosStatusUnsafe(Stat);
				mCharPosArray[line1, i].Invalidate();
			}
		}
		//------------------------------------------------
		public void Clear()
		{
			// Always hides the last row, so HideLine needs no swaps; every bull cell still raises
			// PosChanged.
			while(lineCount > 0)
				HideLine(lineCount - 1);
		}
		//------------------------------------
		protected void SetLabels()
		{
			System.Windows.Forms.Label l;
			for(int i = 0; i < CWord.Length; i++)
			{
				l = GetLabel(i);
				if(i < lineCount)
				{
					// A row's label shows the letter of its first cell.
					l.Text = mCharPosArray[i, 0].Char.ToString();
					l.Show();
				}
				else
					l.Hide();
			}
		}
		//------------------------------------
		protected System.Windows.Forms.Label GetLabel(int number)
		{
			// Relies on the parent's control order: row i's label is the control at index 5 − i,
			// so row 0 uses index 5 and row 4 uses index 1.
			return ((System.Windows.Forms.Label)mCharPosArray[0, 0].Parent.Controls[5 - number]);
		}
		//-----------------------------------------------------
		protected int GetRow(int CharIndex)
		{
			// Only visible rows are searched, and the first cell stands for the whole row.
			for(int i = 0; i < lineCount; i++)
				if(mCharPosArray[i, 0].CharIndex == CharIndex)
					return i;
			return -1;
		}
		//-----------------------------------------------------
		protected int GetRow(char Char)
		{
			return GetRow(CCharArray.Char2Index(Char));
		}
		//-----------------------------------------------------
		public int GetBullPos(char Char)
		{
			// Returns the column of the letter's bull, or -1 when the letter has no visible row or
			// no bull.
			int Row = GetRow(Char);
			if(Row >= 0)
			{
				for(int j = 0; j < CWord.Length; j++)
					if(mCharPosArray[Row, j].PosStatus == CCharPosition.EPosStatus.bull)
						return j;
			}
			return -1;
		}
		//-----------------------------------------------------
		private void BullLogic(int CharIndex, CCharPosition.EPosStatus PosStatus, int Pos)
		{
			// The cell still holds its old status here, because the PosStatus setter stores the
			// result only after OnPosChanging returns. Leaving bull raises BullDeleted; entering
			// bull raises BullAdded.
			CCharPosition cp = mCharPosArray[GetRow(CharIndex), Pos];
			CCharPosition.EPosStatus oldStatus = cp.PosStatus,
				newStatus = PosStatus;
			
			if(oldStatus == CCharPosition.EPosStatus.bull)
			{
				BullDeleted(CharIndex);
				return;
			}
			if(newStatus == CCharPosition.EPosStatus.bull)
			{
				BullAdded(CharIndex, Pos);
			}
		}
		//-----------------------------------------------
		protected void OnCowAdded(char Char)
		{
			AddLine(Char);
		}
		//-----------------------------------------------
		protected void OnCowDeleted(char Char)
		{
			HideLine(Char);
			// BullDeleted is raised after the row is hidden, even when the row had no bull, so
			// letter tiles drop any bull mark for that letter.
			BullDeleted(CCharArray.Char2Index(Char));
		}
		//-----------------------------------------------
		protected CCharPosition.EPosStatus OnPosChanging(int CharIndex, CCharPosition.EPosStatus PosStatus, int Pos)
		{
			// A row that is not visible, as for a hidden cell, passes the request through
			// unchanged and skips BullLogic.
			CCharPosition.EPosStatus newPosStatus = PosStatus;
			int Row = GetRow(CharIndex);
			if(Row >= lineCount || Row < 0) return newPosStatus;
			switch(PosStatus)
			{
				case CCharPosition.EPosStatus.bull:
					// A bull request becomes noth if another column in the same row already holds
					// a bull. For example, asking for a bull at column 2 while column 4 of that
					// row is a bull stores noth.
					for(int i = 0; i < CWord.Length; i++)
					{
						if(i != Pos)
							if(mCharPosArray[Row, i].PosStatus == PosStatus)
								newPosStatus = CCharPosition.EPosStatus.noth;
					}
					// A bull request also becomes noth if another visible row already has a bull
					// in the same column.
					for(int i = 0; i < this.lineCount; i++)
					{
						if(i != Row)
							if(mCharPosArray[i, Pos].PosStatus == PosStatus)
								newPosStatus = CCharPosition.EPosStatus.noth;
					}
					break;
				case CCharPosition.EPosStatus.noth:
					break;
				case CCharPosition.EPosStatus.wrong:
					break;
			}
			BullLogic(CharIndex, newPosStatus, Pos);
			return newPosStatus;
		}
		//------------------------------
		public int Left
		{
			get {return mLeft;}
			set
			{
				mLeft = value;
				// Column j goes to value + j × 16; for example, Left 119 puts column 2 at 151.
				for(int i = 0; i < CWord.Length; i++)
					for(int j = 0; j < CWord.Length; j++)
						mCharPosArray[i, j].Left = value + j * CButton.side;
			}
		}
		//---------------------
		public int Top
		{
			get {return mTop;}
			set
			{
				mTop = value;
				// Row i goes to value + i × 16, so rows stack under each other.
				for(int i = 0; i < CWord.Length; i++)
					for(int j = 0; j < CWord.Length; j++)
						mCharPosArray[i, j].Top = value + i * CButton.side;
			}
		}
		//---------------------
	}
}
