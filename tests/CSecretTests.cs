/*
 * Checks that CSecret draws its secret from whichever word list is in use: the list embedded in
 * the assembly, a text file chosen in its place, and the embedded list again after switching back.
 * Parallel test running is turned off for the whole assembly, so these tests and the form tests
 * run one after another.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BCLib.Tests
{
    public class CSecretTests
    {
        static List<string> EmbeddedWords()
        {
            var list = new List<string>();
            // Reads the embedded resource BCLib.words.txt line by line; ReadLine splits on CRLF
            // and on LF alike.
            using (var sr = new StreamReader(typeof(CSecret).Assembly.GetManifestResourceStream("BCLib.words.txt")))
                for (string w; (w = sr.ReadLine()) != null; )
                    list.Add(w);
            return list;
        }

        [Fact]
        public void SecretsComeFromTheListInUse()
        {
            var panel = new Panel();
            var ca = new CCharArray();
            // A Panel is passed as the container where the form passes itself, so the parts are
            // built without a window.
            var secret = new CSecret(ca, new CWordArray(ca, panel), panel);
            var embedded = EmbeddedWords();

            secret.NewSecret();
            Assert.Contains(secret.GetSecret(), embedded);
            Assert.True(CWord.WordValid(secret.GetSecret()));

            string file = Path.GetTempFileName();
            // Two valid words, each line ended by CRLF.
            File.WriteAllText(file, "абвгд\r\nежзий\r\n", Encoding.UTF8);
            Assert.True(secret.SetOuterWords(file));
            Assert.False(secret.EmbeddedWords());
            // Each of ten draws must be one of the file's two words.
            for (int i = 0; i < 10; i++)
            {
                secret.NewSecret();
                Assert.Contains(secret.GetSecret(), new[] { "абвгд", "ежзий" });
            }

            // Lines that end in LF alone: every word is drawn in its turn, none in pieces.
            string lfFile = Path.GetTempFileName();
            File.WriteAllText(lfFile, "абвгд\nежзий\n", Encoding.UTF8);
            Assert.True(secret.SetOuterWords(lfFile));
            var drawn = new HashSet<string>();
            // Fifty draws must yield both words and nothing else, so a word split at LF or still
            // carrying a line ending fails the equality.
            for (int i = 0; i < 50; i++)
            {
                secret.NewSecret();
                drawn.Add(secret.GetSecret());
            }
            Assert.Equal(new[] { "абвгд", "ежзий" }, drawn.OrderBy(w => w));

            // Switching back marks the embedded list as in use again.
            secret.SetInnerWords();
            Assert.True(secret.EmbeddedWords());
            secret.NewSecret();
            Assert.Contains(secret.GetSecret(), embedded);
            File.Delete(file);
            File.Delete(lfFile);
        }
    }
}
