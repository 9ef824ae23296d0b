/*
 * A 14-pixel square letter tile that draws itself from bitmaps held by a shared CCharArray. It
 * reads and writes its letter's status through the letter's index in that alphabet, so it keeps no
 * status of its own. A release acts by container: a WordArray tile steps the shared status, an
 * Alphabet tile raises CharAdd with its letter, and the other containers do nothing. Alphabet and
 * WordArray tiles also get addBullDelegate and delBullDelegate, which other code can call when a
 * letter gains or loses its bull mark.
 */
namespace BCLib
{
	public class CButton: System.Windows.Forms.Control
	{
		public const int side = 16;
		/// <summary>
		/// realSide is the control's width and height, while side (16) is the step used when
		/// placing tiles, so neighbouring tiles stand 2 pixels apart.
		/// </summary>
		private const int realSide = 14;

		public delegate void BullAddedDelegate(int CharIndex, int Pos);
		public delegate void BullDeletedDelegate(int CharIndex);
		public delegate void StatusChangedDelegate(int index);
		public enum EContainer {
			Alphabet = 0,
			WordArray,
			Secret,
			TryWord,
			CharPos
		};
		//----------------------------------------------
		protected int mCharIndex;
		protected int mPos;
		protected bool mBull;
		/// <summary>
		/// True between a press and its release; while set, OnPaint picks the pressed ("a") variant
		/// of each bitmap.
		/// </summary>
		private bool isDown;
		protected EContainer mContainer;
		protected CCharArray mAlphabet;
		//----------------------------------------------
		public CButton.StatusChangedDelegate statDelegate;

		public CButton.BullAddedDelegate addBullDelegate;
		public CButton.BullDeletedDelegate delBullDelegate;
		public event CTryWord.CharAddDelegate CharAdd;
		//---------------------------------------
		public CButton(char Char, int Pos, CCharArray alfa, EContainer Cont): base()
		{   
			mPos = Pos;
			isDown = false;
			// An invalid char, errorChar included, maps to the error slot (index 32), which
			// GetChar turns back into errorChar.
			if(CCharArray.IsValid(Char))
				mCharIndex = CCharArray.Char2Index(Char);
			else
				mCharIndex = CCharArray.GetErrorIndex();
			mAlphabet = alfa;

			Width = CButton.realSide;
			Height = CButton.realSide;

			mContainer = Cont;
			// Only these two containers get bull delegates; for the others both fields stay null.
			if(mContainer == EContainer.Alphabet
				|| mContainer == EContainer.WordArray)
			{
				addBullDelegate = new BullAddedDelegate(OnBullAdded);
				delBullDelegate = new BullDeletedDelegate(OnBullDeleted);
			}
			// Set through the property so that Secret and CharPos tiles start with mBull true and
			// all others with false.
			Bull = false;
		}
		//---------------------------------------
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Bitmap bmp = null;
			switch(Status)
			{
				case CCharArray.EStatus.noth:
					bmp = (isDown) ? mAlphabet.notha : mAlphabet.noth; 
					break;
				case CCharArray.EStatus.wrong:
					bmp = (isDown) ? mAlphabet.wronga : mAlphabet.wrong; 
					break;
				case CCharArray.EStatus.cow:
					bmp = (isDown) ? mAlphabet.cowa : mAlphabet.cow;
					break;
			}
			// The bull bitmap replaces only the cow bitmap; a bull flag on a noth or wrong letter
			// changes nothing in the drawing.
			if(Status == CCharArray.EStatus.cow && mBull)
				bmp = (isDown) ? mAlphabet.bulla : mAlphabet.bull;
			e.Graphics.DrawImage(bmp, 0, 0);
			
			System.Drawing.Font f = new System.Drawing.Font("Tahoma", 10);
			// A tile on the error slot shows only its background, with no letter.
			if(Char != CCharArray.errorChar)
				e.Graphics.DrawString(mAlphabet.GetChar(mCharIndex).ToString(), f,
					System.Drawing.Brushes.White, 
					3, -2);
			f.Dispose();
		}
		//---------------------------------------
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{   
			// Secret, TryWord and CharPos tiles get no pressed look, but OnMouseUp still calls
			// Click for them, where they fall to the default case.
			if(mContainer != EContainer.Secret && 
				mContainer != EContainer.TryWord && 
				mContainer != EContainer.CharPos)
			{
				isDown = true;
				Capture = true;
				Invalidate();
			}
		}
		//---------------------------------------
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			isDown = false;
			Capture = false;
			// Calls the local Click, which hides the inherited Click member; the container decides
			// what the release does.
			Click();
		}
		//---------------------------------------
		protected new void Click()
		{
			switch(mContainer)
			{
				case EContainer.WordArray:
					// Status++ goes through CCharArray.SetStatus, which wraps any value past cow
					// back to noth. Repeated clicks therefore cycle noth → wrong → cow → noth. The
					// cow step becomes noth instead when CWord.Length letters are already cows.
					Status++;
					Invalidate();
					break;
				case EContainer.Alphabet:
					if(CharAdd != null)
						CharAdd(Char);
					Invalidate();
					break;
				default:
					break;
			}
		}
		//---------------------------------------
		public void OnStatusChanged(int index)
		{
			// Matches the signature of CCharArray.StatusChanged and repaints only tiles that show
			// the letter whose index changed.
			if(mCharIndex == index)
				Invalidate();
		}
		//---------------------------------------
		public void SetError()
		{
			// Moves the tile to the error slot first, so the status write that follows hits the
			// error slot, which SetStatus leaves unchanged.
			mCharIndex = CCharArray.GetErrorIndex();
			Status = CCharArray.EStatus.noth;
			Bull = false;
			Invalidate();
		}
		//---------------------------------------
		public EContainer GetCont() {return mContainer;}
		public CCharArray.EStatus GetStatus(char Char) {return mAlphabet.GetStatus(Char);}
		public CCharArray.EStatus GetStatus() {return Status;}
		public CCharArray GetAlphabet() {return mAlphabet;}
		public int GetCharIndex() {return mCharIndex;}
		//---------------------------------------
		public void OnBullAdded(int CharIndex, int Pos)
		{
			// A WordArray tile takes the bull only when the bull's position equals its own. An
			// Alphabet tile takes it whenever the letter matches, whatever the position.
			if(CharIndex == mCharIndex && !mBull)
			{
				switch(mContainer)
				{
					case EContainer.WordArray:
						if(mPos == Pos)
						{
							Bull = true;
							Invalidate();
						}
						break;
					case EContainer.Alphabet:
						Bull = true;
						Invalidate();
						break;
					default:
						break;
				}
			}
		}
		//---------------------------------------
		public void OnBullDeleted(int CharIndex)
		{
			// Writes mBull directly, so the setter's forcing to true for CharPos and Secret does
			// not apply on this path.
			if(mCharIndex == CharIndex && mBull)
			{
				mBull = false;
				Invalidate();
			}
		}
		//---------------------------------------
		public bool Bull 
		{
			get {return mBull;}
			set 
			{
				if(mContainer == EContainer.CharPos || mContainer == EContainer.Secret)
				{
					mBull = true;
					return;
				}
				mBull = value;
			}
		}
		//---------------------------------------
		public char Char
		{
			// Returns errorChar while the tile sits on the error slot.
			get {return mAlphabet.GetChar(mCharIndex);}
			set 
			{
				// Invalid chars are ignored, so errorChar cannot be set here; SetError is the way
				// back to the error slot.
				if(CCharArray.IsValid(value))
				{
					mCharIndex = CCharArray.Char2Index(value);
					Invalidate();
				}
			}
		}
		//---------------------------------------
		public int CharIndex
		{
			get {return mCharIndex;}
		}
		//---------------------------------------
		public int Pos
		{
			get {return mPos;}
		}
		//---------------------------------------
		public CCharArray.EStatus Status
		{
			// The status belongs to the letter, not the tile, so every tile showing the same
			// letter in this alphabet reads and changes the same value.
			get {return mAlphabet.GetStatus(mCharIndex);}
			set 
			{
				mAlphabet.SetStatus(mCharIndex, value);
			}
		}
	}//CButton
}//BCLib
