/*
 * Reads, overwrites, appends to and edits single lines of text files in the system default
 * encoding, and treats a missing file as empty. ReadLineAt and ReplaceLineAt address lines by a
 * 1-based number. ReadLineAt splits on any line ending, while ReplaceLineAt splits only on CR LF,
 * so a file with bare LF endings counts as one line when it is rewritten.
 */
using System;
using System.Text;
using System.IO;

namespace App.Helpers
{
    /// <summary>
    /// Reads and writes here use the system ANSI code page.
    /// </summary>
    class TextFileHelper
    {
        public TextFileHelper()
        {
        }

        // Methode file(path) Datei-Inhalt lesen

        public string ReadAllText(string path)
        {
            string content = "";                      //Ausgabestring ist leer


            if (File.Exists(path))                //wenn die übergebene Datei existiert
            {
                StreamReader reader = new StreamReader(path, System.Text.Encoding.Default);

                content = reader.ReadToEnd();//Inhalt wird in Ausgabestring übergeben
                reader.Close();

            }
            return content;                               // Wird bei nicht existieren der Datei, ein leerer String zurückgegeben wird
        }


        // Methode file(path, Rp-content) überschreibt Datei-Inhalt

        public void WriteAllText(string path, string text)
        {
            StreamWriter writer = new StreamWriter(path, false, System.Text.Encoding.Default);
            writer.Write(text);
            writer.Close();
        }


        // Methode file(path, Rp-content) hängt Inhalt an Datei
        public void AppendText(string path, string text)
        {
            StreamWriter writer = new StreamWriter(path, true, System.Text.Encoding.Default);
            writer.Write(text);
            writer.Close();
        }



        public string ReadLineAt(string path, int lineNumber)
        {
            string line = "";
            // Counts the lines read so far; the loop stops once it reaches lineNumber, which
            // leaves that line in line.
            float counter = 0;
            if (File.Exists(path))
            {
                StreamReader reader = new StreamReader(path, System.Text.Encoding.Default);

                while (!(reader.EndOfStream) && (counter < lineNumber))
                {
                    counter++;
                    line = reader.ReadLine();
                }
                reader.Close();
                // Fewer lines than requested gives an empty string: for a three-line file and
                // lineNumber 5, the loop stops with counter 3 and the result is cleared. A
                // lineNumber of 0 or less never enters the loop and also returns empty.
                if (counter < lineNumber)
                {
                    line = "";
                }
            }
            return line;
        }



        public void ReplaceLineAt(string path, int lineNumber, string text, bool replace)
        {
            string[] separators = { "\r\n" };
            string[] lines;
            string content = "";

            if (File.Exists(path))
            {
                StreamReader reader = new StreamReader(path, System.Text.Encoding.Default);
                content = reader.ReadToEnd();
                reader.Close();
            }

            lines = content.Split(separators, StringSplitOptions.None);

            // lineNumber is 1-based; a value of 0 or less passes this test and then throws
            // IndexOutOfRangeException on the array access.
            if (lines.Length >= lineNumber)
            {

                if (!replace)
                {
                    // Insert mode puts text on its own line before the existing one: with a CR LF
                    // b and lineNumber 2, the result is a CR LF text CR LF b.
                    lines[lineNumber - 1] = text + "\r\n" + lines[lineNumber - 1];
                }
                else
                {
                    lines[lineNumber - 1] = text;
                }

                content = "";
                for (int i = 0; i < lines.Length - 1; i++)
                {
                    content = content + lines[i] + "\r\n";
                }
                // The last element is appended without CR LF, so a trailing line break in the file
                // survives as a final empty element.
                content += lines[lines.Length - 1];
            }
            else
            {
                for (int i = 0; i < lineNumber - lines.Length; i++)
                {
                    content += "\r\n";
                }
                content += text;
            }



            StreamWriter writer = new StreamWriter(path, false, System.Text.Encoding.Default);
            writer.Write(content);
            writer.Close();

        }


    }
}
