/*
 * Builds the window of a five-letter word-guessing game and creates the parts that hold the
 * letters, the guess being typed, the scored rows, the secret and the letter-position grid, then
 * links them through events. A click on an alphabet tile adds a letter to the current guess. Enter
 * scores a full guess against the secret into the next row. Status changes on the shared letter
 * array reach the alphabet tiles and the secret tiles, and bull changes on the grid reach the
 * alphabet tiles and every row tile. The order in which controls are added matters, because the
 * grid finds its row labels by index in Controls.
 */
using System;
using System.Windows.Forms;

namespace BCLib
{
	/// <summary>
	/// Game window: creates the game's parts on itself and wires their events.
	/// </summary>
	public class CMainForm : Form
	{
		public CCharArray charArray;
		public CTryWord tryWord;
		public CWordArray words;
		public CSecret secret;
		public CCharPosArray charPos;
		/// <summary>
		/// One tile per letter of the shared array; tile i shows charArray.GetChar(i).
		/// </summary>
		public CButton[] alphabet = new CButton[CCharArray.length];
		public CGraphButton enter;
		public CGraphButton erase;
		public MenuItem newGame;
		public MenuItem outerWords;
		public MenuItem innerWords;
		//------------------------------------------------------
		[STAThread]
		static void Main()
		{
			Application.Run(new CMainForm());
		}
		//------------------------------------------------------
		public CMainForm()
		{
			Text = "Быки и коровы";
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			Menu = new MainMenu();
			MenuItem game = Menu.MenuItems.Add("Игра");
			game.Popup += new EventHandler(OnGamePopup);
			newGame = game.MenuItems.Add("Новая игра", new EventHandler(OnNewGame));
			outerWords = game.MenuItems.Add("Слова из файла...", new EventHandler(OnOuterWords));
			innerWords = game.MenuItems.Add("Встроенные слова", new EventHandler(OnInnerWords));
			ClientSize = new System.Drawing.Size(249, 258);
			// CCharPosArray reads its row labels from Controls[5 - row]: one control goes first,
			// then the labels of rows 4 down to 0, left of the grid.
			enter = new CGraphButton('+', 202, 7);
			enter.Click += new EventHandler(OnEnter);
			Controls.Add(enter);
			// Worked order: enter is Controls[0], the row 4 label lands at 1 and the row 0 label
			// at 5, which gives the 5 - row rule.
			for(int i = CWord.Length - 1; i >= 0; i--)
			{
				Label l = new Label();
				l.SetBounds(103, 32 + i * CButton.side, CButton.side, CButton.side);
				l.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				// Labels start hidden; the tests show a label appearing once its grid row holds a
				// letter.
				l.Hide();
				Controls.Add(l);
			}
			// charArray comes first because every later part takes it; secret also needs words,
			// and charPos needs secret.
			charArray = new CCharArray();
			tryWord = new CTryWord(charArray, this);
			words = new CWordArray(charArray, this);
			secret = new CSecret(charArray, words, this);
			charPos = new CCharPosArray(charArray, secret, this);
			for(int i = 0; i < CCharArray.length; i++)
			{
				alphabet[i] = new CButton(charArray.GetChar(i), i, charArray, CButton.EContainer.Alphabet);
				// Eight tiles per line: index 9 goes to column 1 of the second line, at 119 + side
				// and 120 + side.
				alphabet[i].Left = 119 + i % 8 * CButton.side;
				alphabet[i].Top = 120 + i / 8 * CButton.side;
				alphabet[i].CharAdd += tryWord.charDelegate;
				charArray.StatusChanged += new CButton.StatusChangedDelegate(alphabet[i].OnStatusChanged);
				charPos.BullAdded += alphabet[i].addBullDelegate;
				charPos.BullDeleted += alphabet[i].delBullDelegate;
				Controls.Add(alphabet[i]);
			}
			// Every row subscribes to bull events now, hidden ones included, so a row entered
			// later already shows a bull placed earlier.
			for(int i = 0; i < CWordArray.maxcount; i++)
				for(int j = 0; j < CWord.Length; j++)
				{
					charPos.BullAdded += words.GetWordWithHidden(i).buttons[j].addBullDelegate;
					charPos.BullDeleted += words.GetWordWithHidden(i).buttons[j].delBullDelegate;
				}
			for(int j = 0; j < CWord.Length; j++)
				charArray.StatusChanged += new CButton.StatusChangedDelegate(secret.buttons[j].OnStatusChanged);
			// erase is added after the labels so it does not shift their indices.
			erase = new CGraphButton('x', 220, 7);
			erase.Click += new EventHandler(OnErase);
			Controls.Add(erase);
			// The first secret is drawn only after every handler is wired.
			secret.NewSecret();
		}
		//------------------------------------------------------
		private void OnEnter(object sender, EventArgs e)
		{
			if(!tryWord.WordCompleted()) return;
			words.AddWord(tryWord.ToString(), charPos);
			// Example: книга against точка gives 1 bull (а in place) and 1 cow (к elsewhere).
			CWord.BullsCowsCount mark = words.GetLastWord().Compare(secret.GetSecret());
			words.GetLastMark().SetMark(mark);
			// The game ends with all bulls or on the last row: the secret is shown.
			if(mark.mBulls == CWord.Length || words.GetCount() == CWordArray.maxcount)
				secret.SetWord(secret.GetSecret());
			// The guess is cleared whether or not the game has ended.
			tryWord.Clear();
		}
		//------------------------------------------------------
		private void OnErase(object sender, EventArgs e)
		{
			tryWord.Clear();
		}
		//------------------------------------------------------
		private void OnNewGame(object sender, EventArgs e)
		{
			secret.NewSecret();
			tryWord.Clear();
			words.Clear();
			charArray.Clear();
			charPos.Clear();
		}
		//------------------------------------------------------
		private void OnOuterWords(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Текстовые файлы (*.txt)|*.txt|Все файлы (*.*)|*.*";
			// Cancelling the dialog leaves the word list in use unchanged.
			if(dlg.ShowDialog(this) == DialogResult.OK)
				secret.SetOuterWords(dlg.FileName);
		}
		//------------------------------------------------------
		private void OnInnerWords(object sender, EventArgs e)
		{
			secret.SetInnerWords();
		}
		//------------------------------------------------------
		private void OnGamePopup(object sender, EventArgs e)
		{
			// Checks the list of words in use.
			innerWords.Checked = secret.EmbeddedWords();
			// Popup fires just before the menu opens, so the check marks follow the list chosen
			// most recently, from a file or built in.
			outerWords.Checked = !secret.EmbeddedWords();
		}
	}//CMainForm
}//BCLib
