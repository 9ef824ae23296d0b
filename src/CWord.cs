/*
 * Lays out a row of CWord.Length letter tiles side by side and treats them as one word. It builds,
 * validates, reads and writes words through the tiles, and scores a guess against the word as
 * bulls and cows. A valid word has exactly Length letters, all from the alphabet and all
 * different; invalid input leaves the tiles on the error letter. Tiles built on the same
 * CCharArray share per-letter statuses, so a status set for one letter shows on every tile of that
 * letter.
 */
using System.Windows.Forms;

namespace BCLib
{
	public class CWord
	{
		/// <summary>
		/// Word length, also used for the sizes of the bull grid, the mark bar and the cow cap.
		/// </summary>
		private static int length = 5;
		private const int maxLength = 10;
		//----------------------------------------------
		public struct BullsCowsCount
		{
			public int mBulls;
			public int mCows;
			public BullsCowsCount(int Bulls, int Cows)
			{
                // An out-of-range pair yields 0 bulls and 0 cows rather than failing.
                if (Bulls >= 0 && Cows >= 0 && Bulls + Cows <= CWord.length)
				{
					mBulls = Bulls;
					mCows = Cows;
				}
				else
				{
					mBulls = 0;
					mCows = 0;
				}
			}
		};
		//----------------------------------------------
		public CButton[] buttons;
		private int mLeft = 0;
		private int mTop = 0;
		//----------------------------------------------
		public CWord(CCharArray ca, System.Windows.Forms.Control panel, CButton.EContainer Cont)
		{
			buttons = new CButton[length];
			for(int i = 0; i < Length; i++)
			{
				buttons[i] = new CButton(CCharArray.errorChar, i, ca, Cont);
				panel.Controls.Add(buttons[i]);
			}
			// Places the tiles at x 0, 16, 32 and so on.
			Left = 0;
		}
		//---------------------------------------
		public CWord(string s, CCharArray ca, System.Windows.Forms.Control panel, CButton.EContainer Cont)
		{
			char[] cs = new char[Length];
			// A word with a repeated letter, such as "ааббв", is not valid, so every tile gets
			// errorChar.
			if(!WordValid(s))
			{
				for(int i = 0; i < Length; i++)
					cs[i] = CCharArray.errorChar;
			}
			else
				cs = s.ToCharArray();
			buttons = new CButton[length];
			for(int i = 0; i < Length; i++)
			{
				buttons[i] = new CButton(cs[i], i, ca, Cont);
				panel.Controls.Add(buttons[i]);
			}
			Left = 0;
		}
		//---------------------------------------
		public char GetChar(int Pos)
		{
			if(Pos >= 0 && Pos < length)
				return buttons[Pos].Char;
			return CCharArray.errorChar;
		}
		//---------------------------------------
		public void SetChar(int Pos, char c)
		{
			if(Pos >= 0 && Pos < length)
			{
				// The Char setter ignores invalid chars, so SetChar cannot put a tile on the error
				// slot.
				buttons[Pos].Char = c;
				buttons[Pos].Invalidate();
			}
		}
		//---------------------------------------
		public void SetWord(string Word)
		{
			if(WordValid(Word))
			{
				for(int i = 0; i < length; i++)
					SetChar(i, Word[i]);

			}
		}
		//---------------------------------------
		public void SetError(int Pos)
		{
			if(Pos >= 0 && Pos < length)
				buttons[Pos].SetError();
		}
		//---------------------------------------
		public void Clear()
		{
			for(int i = 0; i < length; i++)
				buttons[i].SetError();
		}
		//---------------------------------------
		public static bool WordValid(string s)
		{
			// A repeat is found by searching for each letter after its own position. For example,
			// in "абвга" the 'а' at 0 is found again at 4. The wrong length, a non-alphabet char
			// or a repeat each clears valid.
			char[] cs = s.ToCharArray();
			bool valid = (cs.Length == Length);
			for(int i = 0; i < cs.Length; i++)
			{
				if(!CCharArray.IsValid(cs[i])) 
					valid = false; // length and difference
				if(s.IndexOf(cs[i], i + 1) != -1) 
					valid = false;
			}
			return valid;
		}
		//---------------------------------------
		public BullsCowsCount Compare(string Word)
		{
			BullsCowsCount BC;
			BC.mBulls = 0;
			BC.mCows = 0;
			if(WordValid(Word))
			{
				int p; // position of Char in sWord
				for(int i = 0; i < Length; i++)
				{
					// Each tile letter looks for its position in the guess: the same index counts
					// a bull, any other index a cow. For example, word "абвгд" against guess
					// "бавгж" gives 2 bulls (в, г) and 2 cows (а, б). An invalid guess scores 0
					// and 0.
					p = Word.IndexOf(buttons[i].Char);
					if(p != -1)
					{
						if(p == i) 
							BC.mBulls++;
						else
							BC.mCows++;
					}
				}
			}
			return BC;
		}
		//---------------------------------------
		public override string ToString()
		{
			string s = "";
			// Tiles on the error slot contribute errorChar.
			for(int i = 0; i < Length; i++)
				s = s + buttons[i].Char;
			return s;
		}
		//---------------------------------------
		public int GetCharPos(char Char)
		{
			for(int i = 0; i < Length; i++)
				if(buttons[i].Char == Char)
					return i;
			return -1;
		}
		//---------------------------------------
		public void Show()
		{
			for(int i = 0; i < Length; i++)
				buttons[i].Show();
		}
		//---------------------------------------
		public void Hide()
		{
			for(int i = 0; i < Length; i++)
				buttons[i].Hide();
		}
		//-------------------------------------------------
		public void CheckBull(CCharPosArray charPos)
		{
			// For each tile whose letter is a cow, it asks the grid which column holds that
			// letter's bull. When the column is the tile's own position, the tile is marked
			// through OnBullAdded, whose position check then passes.
			for(int i = 0; i < Length; i++)
				if(buttons[i].Status == CCharArray.EStatus.cow)
				{
					int pos = charPos.GetBullPos(buttons[i].Char);
					if(i == pos)
						buttons[i].OnBullAdded(buttons[i].CharIndex, buttons[i].Pos);
				}
		}
		//--------------------------
		public static int Length
		{
			get{return length;}
		}
		//--------------------------
		public int Width
		{
			// Width in layout steps, including the 2-pixel gap after the last tile.
			get{return Length * CButton.side;}
		}
		//---------------------
		public int Left
		{
			get {return mLeft;}
			set
			{
				mLeft = value;
				for(int i = 0; i < length; i++)
					buttons[i].Left = value + i * CButton.side;
			}
		}
		//---------------------
		public int Top
		{
			get {return mTop;}
			set
			{
				mTop = value;
				// All tiles share one top edge, since the word is a single row.
				for(int i = 0; i < length; i++)
					buttons[i].Top = value;
			}
		}
		//---------------------
	}//CWord
}//BCLib
