/*
 * Keeps a fixed pool of 14 word rows, each paired with a mark, laid out in one column on the
 * panel. All rows are built and hidden up front. AddWord fills and shows the next free row, and
 * Clear hides the shown rows again. mCount divides the rows that are shown from the hidden ones,
 * and most getters only return shown rows.
 */
using System;
using System.Windows.Forms;

namespace BCLib
{
    // Все введённые слова до отгаданного
    public class CWordArray
    {
        // Максимальное число слов
        public const int maxcount = 14;

        // Количество слов
        private int mCount = 0;

        // Массив слов
        CWord[] words;

        // Массив расставленных символов
        CMark[] marks;

        // Создание
        public CWordArray(CCharArray ca, Control panel)
        {
            words = new CWord[maxcount];
            marks = new CMark[maxcount];
            for (int i = 0; i < maxcount; i++)
            {
                words[i] = new CWord(ca, panel, CButton.EContainer.WordArray);
                // Each row sits one CButton.side below the previous one; for example, row 2 has
                // Top = 32 + 2*side, and its mark is one pixel lower, to the right of the word.
                words[i].Top = 32 + i * CButton.side;
                words[i].Left = 4;
                
                marks[i] = new CMark(panel);
                marks[i].Top = 33 + i * CButton.side;
                marks[i].Left = 4 + words[i].Width;

                for(int j = 0; j < CWord.Length; j++)
                {
                    // Each button of every row is subscribed to the char array's StatusChanged
                    // through its own OnStatusChanged handler.
                    words[i].buttons[j].statDelegate = new CButton.StatusChangedDelegate(words[i].buttons[j].OnStatusChanged);
                    ca.StatusChanged += words[i].buttons[j].statDelegate;
                }

                words[i].Hide();
                marks[i].Hide();
            }
        }

        // Запрос слова
        public CWord GetWord(int index)
        {
            if ((index >= 0) && (index < mCount))
                return words[index];
            return null;
        }

        // Запрос слова
        public CWord GetWordWithHidden(int Index)
        {
            // Unlike GetWord, this accepts any index in the pool, including rows not added yet.
            if ((Index >= 0) && (Index < maxcount))
                return words[Index];
            return null;
        }

        // Запрос количества слов
        public int GetCount() { return mCount; }

        // Запрос расстановки букв
        public CMark GetMark(int index)
        {
            if ((index >= 0) && (index < mCount))
                return marks[index];
            return null;
        }

        // Слово, с котоым рабоатют
        public CWord GetLastWord()
        {
            if (mCount > 0)
                return words[mCount - 1];
            return null;
        }

        // Расстановка слова, с котоым работают
        public CMark GetLastMark()
        {
            if (mCount > 0)
                return marks[mCount - 1];
            return null;
        }

        // Добавление слова
        public int AddWord(string Word, CCharPosArray charPos)
        {
            // With all 14 rows in use, the word is dropped and 14 is returned unchanged.
            if (mCount < maxcount)
            {
                words[mCount].SetWord(Word);
                words[mCount].CheckBull(charPos);
                words[mCount].Show();
                marks[mCount].Show();
                mCount++;
            }
            // Returns the new row count, so the first added word gives 1.
            return mCount;
        }

        // Очистка
        public void Clear()
        {
            // Only the shown rows are cleared and hidden, working back from the last one.
            while (mCount > 0)
            {
                words[mCount - 1].Clear();
                words[mCount - 1].Hide();
                marks[mCount - 1].Hide();
                mCount--;
            }
        }
    }
}
