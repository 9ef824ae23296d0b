/*
 * Holds the shared state of a 32-letter alphabet: a status (noth, wrong or cow) for each letter at
 * index 0 to 31, an error slot at index 32, and the tile bitmaps that bound CButtons draw with.
 * SetStatus is the write path. It caps the number of cows at CWord.Length and wraps values past
 * cow to noth. It raises CowAdded or CowDeleted when a letter enters or leaves cow, then stores
 * the value and raises StatusChanged. StatusChanged is raised on every letter write, and the cow
 * events when those transitions happen, so handlers need to be attached before then.
 */
using System.Windows.Forms;

namespace BCLib
{
	public class CCharArray
	{
		public enum EStatus
        {
            noth = 0, wrong, cow
        };
		//---------------------------------------------
		public const int length = 32; 
		public const char errorChar = '_';
		//--------------------------------------------------
		private struct CChar
		{
			public char mChar;
			public EStatus mStatus;
		};
		//-------------------------------------------------------
		private CChar[] mChars = new CChar[length + 1];

		/// <summary>
		/// Each status has a normal and a pressed ("a") bitmap, loaded once and shared by all tiles
		/// bound to this alphabet.
		/// </summary>
		public System.Drawing.Bitmap noth;
		public System.Drawing.Bitmap notha;
		public System.Drawing.Bitmap wrong;
		public System.Drawing.Bitmap wronga;
		public System.Drawing.Bitmap cow;
		public System.Drawing.Bitmap cowa;
		public System.Drawing.Bitmap bull;
		public System.Drawing.Bitmap bulla;
		//------------------------------------------------------
		public event CButton.StatusChangedDelegate StatusChanged;
		public event CCharPosArray.CowAddedDelegate CowAdded;
		public event CCharPosArray.CowDeletedDelegate CowDeleted;
		//------------------------------------------------------
		public CCharArray()
		{
			//-- Set char values
			char initChar = 'а';
			for( int i = 0; i < length; initChar++, i++)
			{
				if(initChar == 'ё') // Exclude 'ё'
					initChar++;
				mChars[i].mChar = initChar;
				mChars[i].mStatus = EStatus.noth;
			}
			// The error entry sits after the 32 letters, at the index GetErrorIndex returns.
			mChars[length].mChar = errorChar;
			mChars[length].mStatus = EStatus.noth;
			//-------------------------
			System.Reflection.Assembly ass = System.Reflection.Assembly.GetExecutingAssembly();
		
			noth = new System.Drawing.Bitmap(ass.GetManifestResourceStream("BCLib.noth.bmp"));
			wrong = new System.Drawing.Bitmap(ass.GetManifestResourceStream("BCLib.wrong.bmp"));
			cow = new System.Drawing.Bitmap(ass.GetManifestResourceStream("BCLib.cow.bmp"));
			bull = new System.Drawing.Bitmap(ass.GetManifestResourceStream("BCLib.bull.bmp"));

			notha = new System.Drawing.Bitmap(ass.GetManifestResourceStream("BCLib.notha.bmp"));
			wronga = new System.Drawing.Bitmap(ass.GetManifestResourceStream("BCLib.wronga.bmp"));
			cowa = new System.Drawing.Bitmap(ass.GetManifestResourceStream("BCLib.cowa.bmp"));
			bulla = new System.Drawing.Bitmap(ass.GetManifestResourceStream("BCLib.bulla.bmp"));	
		}
		//------------------------------------------------------
		public static int Char2Index(char c)
		{
			// Gives -1 for invalid chars. Valid ones map by their offset from 'а', for example 'г'
			// → 3.
			if(!IsValid(c)) return -1;
			int index = c - 'а';
			if(c >= 'ё')
				index--;
			return index;
		}
		//-------------------------------------------
		public static int GetErrorIndex() {return length;}
		//-------------------------------------------
		public static bool IsValid(char c)
		{
			if(c >= 'а' && c <= 'я') // without 'ё'
				if(c != 'ё')
					return true;
			return false; 
		}
		//--------------------------------------------
		public EStatus GetStatus(int index) {return mChars[index].mStatus;}
		/// <summary>
		/// Char must be valid; otherwise Char2Index gives -1 and the array access throws.
		/// </summary>
		public EStatus GetStatus(char Char) {return mChars[Char2Index(Char)].mStatus;}
		public void SetStatus(int index, EStatus s)
		{
			// SetStatus leaves the error slot untouched and raises no event for it.
			if(mChars[index].mChar == errorChar) return;
			if(s == EStatus.cow)
			{
				// The count includes the target letter if it is already a cow. With Length 5 and
				// five cows, any cow request becomes noth, including a repeated request on one of
				// those five.
				int count = 0;
				for(int i = 0; i < length; i++)
					if(mChars[i].mStatus == EStatus.cow)
						count++;
				if(count == CWord.Length)
					s = EStatus.noth;
			}
			// Values reached by incrementing past cow wrap to noth, which makes the click cycle.
			if(s > EStatus.cow) s = EStatus.noth;
			switch(s)
			{
				case EStatus.cow:
					CowAdded(mChars[index].mChar); 
					break;
				case EStatus.noth:
					// CowDeleted fires only on a cow → noth change; wrong → noth raises no cow
					// event.
					if(mChars[index].mStatus == EStatus.cow)
						CowDeleted(mChars[index].mChar);
					break;
				default:
					break;
			}
			// The status is stored after the cow events, so their handlers still read the letter's
			// previous status.
			mChars[index].mStatus = s;
			StatusChanged(index);
			
		}
		//-----------------------
		public char GetChar(int index)
		{
			return mChars[index].mChar;
		}
		//--------------------------------------------
		public void Clear()
		{
			// Resets every letter through SetStatus, so each cow raises CowDeleted and every
			// letter raises StatusChanged.
			for(int i = 0; i < length; i++)
				SetStatus(i, EStatus.noth);
		}
	}//CCharArray

}//BCLib
