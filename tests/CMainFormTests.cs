/*
 * Drives the whole game window through its controls as a player would, raising mouse-up on tiles
 * and grid cells and Click on the buttons through reflection, then reads the state of the parts
 * the form exposes. Each test fixes the secret, shows the form, types and enters guesses, marks
 * letters and places bulls. It then checks the guess row, the scored rows and their marks, the row
 * labels, the grid cells, the secret tiles and the alphabet. Tiles, cells and labels are found by
 * the same positions and indices that the form gives them.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BCLib.Tests
{
    public class CMainFormTests
    {
        /// <summary>
        /// OnMouseUp and OnClick are protected instance methods of Control, so reflection needs
        /// NonPublic together with Instance.
        /// </summary>
        const BindingFlags Protected = BindingFlags.NonPublic | BindingFlags.Instance;

        // The mouse-up that a click on a tile or a grid cell makes.
        static void Up(Control c)
        {
            // Left button, one click, at point (1,1) inside the control.
            typeof(Control).GetMethod("OnMouseUp", Protected)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
        }

        // The Click that a CGraphButton raises.
        static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", Protected).Invoke(c, new object[] { EventArgs.Empty });
        }

        static CMainForm NewGame(string secret)
        {
            var f = new CMainForm();
            // SetSecret returns true when it takes the word; otherwise the secret would stay
            // random and the expected marks would not hold.
            Assert.True(f.secret.SetSecret(secret));
            // Show is needed because Control.Visible reads false for any control whose form is not
            // shown, which would break every visibility check.
            f.Show();
            return f;
        }

        static void Type(CMainForm f, string letters)
        {
            foreach (char c in letters)
                Up(f.alphabet[CCharArray.Char2Index(c)]);
        }

        static void Enter(CMainForm f, params string[] guesses)
        {
            foreach (string g in guesses)
            {
                Type(f, g);
                Click(f.enter);
            }
        }

        /// <summary>
        /// GetWordWithHidden also reaches rows not yet entered, so a tile can be checked before its
        /// row shows.
        /// </summary>
        static CButton Tile(CMainForm f, int row, int pos) { return f.words.GetWordWithHidden(row).buttons[pos]; }

        static CCharPosition Cell(CMainForm f, int row, int pos)
        {
            // Grid cells are located by layout: row r, position p sits at 119 + p * side, 32 + r *
            // side; Single fails the test if no cell or more than one matches.
            return f.Controls.OfType<CCharPosition>()
                .Single(c => c.Left == 119 + pos * CButton.side && c.Top == 32 + row * CButton.side);
        }

        /// <summary>
        /// Mirrors the form's control order: enter at 0, then the labels of rows 4 down to 0, so
        /// row 0 is Controls[5].
        /// </summary>
        static Label RowLabel(CMainForm f, int row) { return (Label)f.Controls[5 - row]; }

        static void Mark(CMainForm f, int row, int pos, int clicks)
        {
            // Each mouse-up on a scored-row tile moves its letter one step through noth, wrong,
            // cow and back to noth.
            for (int i = 0; i < clicks; i++)
                Up(Tile(f, row, pos));
        }

        static void ClickCell(CMainForm f, int row, int pos, int clicks)
        {
            // In these tests, two mouse-ups on a cell place a bull there.
            for (int i = 0; i < clicks; i++)
                Up(Cell(f, row, pos));
        }

        [Fact]
        public void StartShowsEmptyRowsAndDrawsASecret()
        {
            using (var f = new CMainForm())
            {
                f.Show();
                Assert.True(CWord.WordValid(f.secret.GetSecret()));
                Assert.Equal("_____", f.secret.ToString());
                Assert.Equal("_____", f.tryWord.ToString());
                Assert.False(Tile(f, 0, 0).Visible);
                // No grid cell and no row label is visible before any cow is marked.
                Assert.DoesNotContain(f.Controls.OfType<CCharPosition>(), c => c.Visible);
                Assert.False(RowLabel(f, 0).Visible);
                // The tiles spell the alphabet in index order, which Type relies on.
                Assert.Equal("абвгдежзийклмнопрстуфхцчшщъыьэюя", new string(f.alphabet.Select(b => b.Char).ToArray()));
            }
        }

        [Fact]
        public void AlphabetTilesTypeTheGuessAndEraseClearsIt()
        {
            using (var f = NewGame("точка"))
            {
                Type(f, "кни");
                Assert.Equal("кни__", f.tryWord.ToString());
                // Erase empties the guess, and typing starts again at position 0.
                Click(f.erase);
                Assert.Equal("_____", f.tryWord.ToString());
                Type(f, "га");
                Assert.Equal("га___", f.tryWord.ToString());
            }
        }

        [Fact]
        public void EnteredGuessGoesIntoTheNextRowWithItsMark()
        {
            using (var f = NewGame("точка"))
            {
                // Worked marks: книга against точка scores 1 bull (а at 4) and 1 cow (к); ствол
                // scores 0 bulls and 2 cows (т and о out of place).
                Enter(f, "книга", "ствол");
                Assert.Equal(2, f.words.GetCount());
                Assert.Equal("книга", f.words.GetWord(0).ToString());
                Assert.Equal("ствол", f.words.GetWord(1).ToString());
                Assert.True(Tile(f, 1, 0).Visible);
                Assert.Equal(1, f.words.GetMark(0).GetMark().mBulls);
                Assert.Equal(1, f.words.GetMark(0).GetMark().mCows);
                Assert.Equal(0, f.words.GetMark(1).GetMark().mBulls);
                Assert.Equal(2, f.words.GetMark(1).GetMark().mCows);
                Assert.Equal("_____", f.tryWord.ToString());
                // The secret tiles stay blank while no guess has all bulls.
                Assert.Equal("_____", f.secret.ToString());
            }
        }

        [Fact]
        public void ClickingARowLetterCyclesItsStatusEverywhere()
        {
            using (var f = NewGame("точка"))
            {
                Enter(f, "книга", "вилка");
                // Status lives in the shared letter array, so one click on к in row 0 makes it
                // wrong on the alphabet tile and on к in row 1 (вилка, position 3).
                Mark(f, 0, 0, 1);
                Assert.Equal(CCharArray.EStatus.wrong, f.alphabet[CCharArray.Char2Index('к')].Status);
                Assert.Equal(CCharArray.EStatus.wrong, Tile(f, 1, 3).Status);
                // A second click, here from the other row, turns к into a cow, which adds a grid
                // row labelled к.
                Mark(f, 1, 3, 1);
                Assert.Equal(CCharArray.EStatus.cow, Tile(f, 0, 0).Status);
                Assert.Equal(1, f.charPos.GetCount());
                Assert.Equal("к", RowLabel(f, 0).Text);
                Assert.True(RowLabel(f, 0).Visible);
                // A third click returns к to noth and drops its grid row.
                Mark(f, 0, 0, 1);
                Assert.Equal(CCharArray.EStatus.noth, f.charArray.GetStatus('к'));
                Assert.Equal(0, f.charPos.GetCount());
                Assert.False(RowLabel(f, 0).Visible);
            }
        }

        [Fact]
        public void GridBullShowsInSecretAlphabetAndRowsUntilTheCowGoes()
        {
            using (var f = NewGame("точка"))
            {
                Enter(f, "книга");
                // Two clicks each make к and then и cows; they take grid rows 0 and 1 in that
                // order.
                Mark(f, 0, 0, 2);
                Mark(f, 0, 2, 2);
                Assert.Equal("и", RowLabel(f, 1).Text);
                Assert.True(Cell(f, 1, 4).Visible);
                // A bull on cell (0,0) puts к at position 0 of the secret and flags each к tile
                // that sits at position 0.
                ClickCell(f, 0, 0, 2);
                Assert.Equal(CCharPosition.EPosStatus.bull, Cell(f, 0, 0).PosStatus);
                Assert.Equal('к', f.secret.GetChar(0));
                Assert.True(f.alphabet[CCharArray.Char2Index('к')].Bull);
                Assert.True(Tile(f, 0, 0).Bull);
                Enter(f, "катер", "ложка");
                Assert.True(Tile(f, 1, 0).Bull);
                // In ложка the к is at position 3, not 0, so its tile is not flagged.
                Assert.False(Tile(f, 2, 3).Bull);

                // Un-marking к removes its grid row: и moves up to row 0, the second label hides,
                // and the bull leaves the secret, the alphabet and the rows.
                Mark(f, 0, 0, 1);
                Assert.Equal(1, f.charPos.GetCount());
                Assert.Equal("и", RowLabel(f, 0).Text);
                Assert.False(RowLabel(f, 1).Visible);
                Assert.Equal(CCharPosition.EPosStatus.noth, Cell(f, 0, 0).PosStatus);
                Assert.Equal("_____", f.secret.ToString());
                Assert.False(f.alphabet[CCharArray.Char2Index('к')].Bull);
                Assert.False(Tile(f, 1, 0).Bull);
            }
        }

        [Fact]
        public void SecretIsShownOnAllBullsOrOnTheLastRow()
        {
            using (var f = NewGame("точка"))
            {
                Enter(f, "книга");
                Assert.Equal("_____", f.secret.ToString());
                Enter(f, "точка");
                // Five bulls reveal the secret.
                Assert.Equal("точка", f.secret.ToString());
            }
            using (var f = NewGame("точка"))
            {
                // Thirteen scored guesses without all bulls leave the secret hidden.
                Enter(f, "книга", "пирог", "замок", "волна", "ветка", "ручка", "сумка",
                    "зебра", "рыбак", "столб", "ствол", "вилка", "ложка");
                Assert.Equal("_____", f.secret.ToString());
                // The fourteenth guess fills the last row and reveals the secret, though нитка
                // scores only 2 bulls.
                Enter(f, "нитка");
                Assert.Equal("точка", f.secret.ToString());
                // Once every row is used, a further guess is not added: the count stays at
                // maxcount and the last row keeps нитка.
                Enter(f, "песок");
                Assert.Equal(CWordArray.maxcount, f.words.GetCount());
                Assert.Equal("нитка", f.words.GetLastWord().ToString());
            }
        }

        [Fact]
        public void RefusedMoves()
        {
            using (var f = NewGame("точка"))
            {
                // An incomplete guess is not entered; a repeated and a sixth letter are ignored.
                Enter(f, "кни");
                Assert.Equal(0, f.words.GetCount());
                // Both к repeat a letter already in кни and are ignored, г and а fill the row, and
                // б as a sixth letter is ignored, giving книга.
                Type(f, "ккгаб");
                Assert.Equal("книга", f.tryWord.ToString());
                Click(f.enter);
                Enter(f, "пчела");

                // A sixth cow is refused.
                for (int i = 0; i < 5; i++)
                    Mark(f, 0, i, 2);
                // The five letters of книга are all cows, so two clicks on п in пчела leave it at
                // noth and the grid at five rows.
                Mark(f, 1, 0, 2);
                Assert.Equal(CCharArray.EStatus.noth, f.charArray.GetStatus('п'));
                Assert.Equal(5, f.charPos.GetCount());

                // A second bull in a row or in a column is refused.
                ClickCell(f, 0, 0, 2);
                // к already has its bull at position 0, so a second bull on its grid row, at
                // position 1, is refused.
                ClickCell(f, 0, 1, 2);
                Assert.Equal(CCharPosition.EPosStatus.noth, Cell(f, 0, 1).PosStatus);
                // Position 0 is taken by к, so н in grid row 1 cannot get a bull there.
                ClickCell(f, 1, 0, 2);
                Assert.Equal(CCharPosition.EPosStatus.noth, Cell(f, 1, 0).PosStatus);
                Assert.Equal(0, f.charPos.GetBullPos('к'));
                Assert.Equal("к____", f.secret.ToString());
            }
        }

        [Fact]
        public void NewGameMenuDrawsASecretAndEmptiesEveryPart()
        {
            using (var f = NewGame("абвгд"))
            {
                Enter(f, "книга", "вилка");
                Mark(f, 0, 0, 2);
                Mark(f, 0, 1, 1);
                ClickCell(f, 0, 0, 2);
                Type(f, "пир");

                // PerformClick raises the menu item's Click, which runs OnNewGame.
                f.newGame.PerformClick();
                // Relies on the new draw giving a word other than абвгд.
                Assert.NotEqual("абвгд", f.secret.GetSecret());
                Assert.True(CWord.WordValid(f.secret.GetSecret()));
                Assert.Equal("_____", f.secret.ToString());
                Assert.Equal("_____", f.tryWord.ToString());
                Assert.Equal(0, f.words.GetCount());
                Assert.False(Tile(f, 0, 0).Visible);
                Assert.DoesNotContain(f.Controls.OfType<CMark>(), m => m.Visible);
                Assert.All(f.alphabet, b => Assert.Equal(CCharArray.EStatus.noth, b.Status));
                Assert.DoesNotContain(f.alphabet, b => b.Bull);
                Assert.Equal(0, f.charPos.GetCount());
                Assert.DoesNotContain(f.Controls.OfType<CCharPosition>(), c => c.Visible);
                Assert.False(RowLabel(f, 0).Visible);
                // Typing works again after the reset.
                Type(f, "пир");
                Assert.Equal("пир__", f.tryWord.ToString());
            }
        }
    }
}
