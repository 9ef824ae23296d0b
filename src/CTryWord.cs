using System;
using System.Windows.Forms;

namespace BCLib
{
    // Пытаемое слово.
    // Используется для удобного набора отгадываемого слова
    public class CTryWord : CWord
    {
        // Делегат добавления символа
        public delegate void CharAddDelegate(char Char);

        // Делегат добавления символа
        public CharAddDelegate charDelegate;
        
        // Позиция следующего вводимого символа
        private int mPos = 0;

        // Создание
        public CTryWord(CCharArray ca, Control panel)
            : base(ca, panel, CButton.EContainer.TryWord)
        {
            // OnCharAdd passes letters through to AddChar, ignoring any letter already present in
            // the word.
            charDelegate = new CharAddDelegate(OnCharAdd);
            // Each status change of a letter triggers a repaint of the button that shows it.
            ca.StatusChanged += new CButton.StatusChangedDelegate(OnStatusChanged);           
            Left = 119;
            Top = 8;
        }
        // Добавление символа
        public void AddChar(char Char)
        {
            if (mPos < Length)
            {
                // mPos never goes past Length, so extra letters are dropped once the word is full.
                SetChar(mPos, Char);
                mPos++;
            }
        }

        // Очистка слова        
        public new void Clear()
        {
            // Every position is reset, not just the first mPos, and input restarts at position 0.
            for (int i = 0; i < Length; i++)
                SetError(i);
            mPos = 0;
        }

        // Реакция на добавление символа
        public void OnCharAdd(char Char)
        {
            // A letter is added only if it is not already in the word, so a guess never repeats a
            // letter.
            if (GetCharPos(Char) == -1)
                AddChar(Char);
        }

        // Реакция на смену статуса символа
        public void OnStatusChanged(int index)
        {
            for (int i = 0; i < Length; i++)
                if (buttons[i].GetCharIndex() == index)
                {
                    buttons[i].Invalidate();
                    // A letter appears at most once in the word, since OnCharAdd refuses
                    // duplicates, so the first match is the only one.
                    return;
                }
        }
        // Слово завершено
        public bool WordCompleted()
        {
            return mPos == Length;
        }
    }
}
