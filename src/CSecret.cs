using System;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

namespace BCLib
{
    // Загаданное слово
    // Используется при начале новой игры
    public class CSecret : CWord
    {
        // Делегат реакции на смену позиции символа
        public delegate void PosChangedDelegate(char Char, CCharPosition.EPosStatus PosStatus, int Pos);

        // Максимальное число слов
        private const int maxcount = 10000;

        // Делегат реакции на смену позиции символа
        public PosChangedDelegate posDelegate;

        // Путь хранения файла базы слов
        private string wordsPath;
        /// <summary>
        /// When true, the word list comes from the embedded resource and wordsPath is ignored;
        /// SetOuterWords and SetInnerWords switch it.
        /// </summary>
        private bool embeddedWords = true;

        // генератор случайных чисел
        private Random rnd;

        // Путь к исполняемому модулю
        private string path;

        // Поток базы слов
        private StreamReader sr;
        /// <summary>
        /// Number of words in the current list: its lines, counted in SetWordsCount.
        /// </summary>
        private int mWordsCount;

        // Загаданное слово
        private string mSecret;

        // Создание
        public CSecret(CCharArray ca, CWordArray words, Control panel)
            : base(ca, panel, CButton.EContainer.Secret)
        {
            // CodeBase is a URI string, so this directory carries a "file:" prefix rather than a
            // plain file path.
            path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            rnd = new Random();
            SetWordsCount();
            posDelegate = new PosChangedDelegate(OnPosChanged);
            Left = 4;
            Top = 8;
        }

        protected void SetWordsCount()
        {
            // The reader left open by GetRandomSecret is closed before it is replaced.
            if (sr != null) sr.Close();
            sr = GetWordsStream();
            // Counts lines, so line breaks of one or two characters both give the right count.
            mWordsCount = 0;
            while (sr.ReadLine() != null) mWordsCount++;
        }

        // Установка позиции символа
        public void OnPosChanged(char Char, CCharPosition.EPosStatus PosStatus, int Pos)
        {
            switch (PosStatus)
            {
                case CCharPosition.EPosStatus.bull: SetChar(Pos, Char); break;
                // For a non-bull status, the shown letter is cleared only if it is the same letter
                // at that position.
                default: if (GetChar(Pos) == Char) SetError(Pos); break;
            }
        }

        // Установка / изменение загаданного слова
        public bool SetSecret(string Secret)
        {
            if (WordValid(Secret))
            {
                mSecret = Secret;
                return true;
            }
            return false;
        }

        // Запрос загаданного слова
        public string GetSecret()
        {
            return mSecret;
        }

        // Новое загаданное слово
        public void NewSecret()
        {
            // Keeps drawing random lines until one passes WordValid, so this never returns if the
            // list holds no valid word.
            do ; while (!SetSecret(GetRandomSecret()));
            Clear();
        }

        // Открытие потока базы слов (встроенной или внешней)
        protected StreamReader GetWordsStream()
        {
            if (embeddedWords)
                return new StreamReader(Assembly.GetExecutingAssembly().
                    GetManifestResourceStream("BCLib.words.txt"), Encoding.Default);
            else
            {
                try
                {
                    return new StreamReader(wordsPath, Encoding.Default);
                }
                catch (IOException)
                {
                    MessageBox.Show(String.Format("Ошибка чтения файла слов ({0})!\n Будет использована предустановленная словарная база",
                        wordsPath), "Быки и коровы", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    SetInnerWords();
                    // SetInnerWords has already set embeddedWords to true, so this recursion takes
                    // the embedded branch and goes at most one level deep.
                    return GetWordsStream();
                }
            }
        }
        public string GetRandomSecret()
        {
            // The reader left open by the previous call is consumed, so it is reopened to read
            // again from the start.
            sr.Close();
            sr = GetWordsStream();
            // pos is in the range 0 to mWordsCount-1, so it always names an existing line.
            int pos = rnd.Next(mWordsCount);
            // Skips pos whole lines, whatever their line breaks, so the next ReadLine returns line pos.
            for (int i = 0; i < pos; i++) sr.ReadLine();
            return sr.ReadLine();
        }

        public bool SetOuterWords(string fname)
        {
            if (WordsFileValid(fname))
            {
                embeddedWords = false;
                wordsPath = fname;
                // Closes the reader used before the switch, opens a new one on the outer file and
                // recounts its words.
                SetWordsCount();
                return true;                
            }
            else MessageBox.Show(String.Format("В файле {0} не все слова длины {1} или не найдено ни одного подходящего слова!", fname,
                CWord.Length), "Быки и коровы", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            return false;
        }

        public void SetInnerWords()
        {
            embeddedWords = true;
            wordsPath = "";
            SetWordsCount();
        }

        public bool EmbeddedWords()
        {
            return embeddedWords;
        }

        private bool WordsFileValid(string fname)
        {
            StreamReader sr;
            string word;
            bool HasGoodWord = false;
            try
            {
                using (sr = new StreamReader(fname, Encoding.Default))
                    while ((word = sr.ReadLine()) != null)
                    {
                        // One line of the wrong length rejects the whole file: every line must
                        // hold one word of that length.
                        if (word.Length != CWord.Length)
                            return false;
                        if (CWord.WordValid(word))
                            HasGoodWord = true;
                    }
            }
            catch (IOException) { return false; }
            // The file must also contain at least one word that passes WordValid, otherwise
            // NewSecret would never finish.
            return HasGoodWord;
        }
    }
}
