/*
 * Keeps banned words in a Hashtable keyed by their first character and scans text for them.
 * HaveIllegalWord only reports whether any word occurs; XIllegalWord returns the text with matches
 * replaced by '*'. At each position, both methods test every word filed under that position's
 * character and need an exact, case-sensitive match.
 */
using UnityEngine;
using System.Collections;

namespace Config
{
    public class IllegalWordMgr
    {
        private static IllegalWordMgr s;

        private IllegalWordMgr()
        {
            illWordTable = new Hashtable();
        }

        public static IllegalWordMgr Instance()
        {
            if (s == null)
            {
                s = new IllegalWordMgr();
            }

            return s;
        }

        /// <summary>
        /// The key must be the word's first character, because matching looks words up by the
        /// character where they would start.
        /// </summary>
        private void AddIllegalWord(char key, string word)
        {
            if (this.illWordTable.Contains(key))
            {
                ArrayList table = this.illWordTable[key] as ArrayList;
                table.Add(word);
            }
            else
            {
               ArrayList words = new ArrayList();
               words.Add(word);
               this.illWordTable.Add(key,words);
            }
        }

		//判断是否含有非法字符
		public bool HaveIllegalWord(string str)
		{
			bool res = false;
			for (int i = 0; i < str.Length; i++)
			{
				char key = str[i]; 
				if (this.illWordTable.Contains(key))
				{
					ArrayList table = this.illWordTable[key] as ArrayList;
					for (int j = 0; j < table.Count; j++)
					{
						string word = table[j] as string;
						// When the word is longer than the rest of the string, a single character
						// is taken instead, so that word cannot match there.
						string curstr = str.Substring(i, word.Length <= str.Length - i? word.Length : 1);

						if (word.Equals(curstr))
						{
							res = true;
							// Only the inner loop stops; scanning goes on to the end even after a
							// hit.
							break;
						}

					}
				}
			}

			return res;
		}

        public string XIllegalWord(string str)
        {
            char[] buffer = null;
            for (int i = 0; i < str.Length; i++)
            {
                char key = str[i]; 
                if (this.illWordTable.Contains(key))
                {
                    ArrayList table = this.illWordTable[key] as ArrayList;
                    for (int j = 0; j < table.Count; j++)
                    {
                        string word = table[j] as string;
                        string curstr = str.Substring(i, word.Length <= str.Length - i? word.Length : 1);
                       
                        if (word.Equals(curstr))
                        {
                            // The buffer is copied from the input only on the first match, so
                            // input with no banned word is returned as the same string.
                            if (buffer == null)
                            {
                                buffer = new char[str.Length];
                                for (int k = 0; k < buffer.Length; k++)
                                {
                                    buffer[k] = str[k];
                                }
                            }
                            for (int t = 0; t < word.Length; t++)
                            {
                                buffer[t+i] = '*';
                            }
                            // Jumps past the masked word, and the loop increment lands on the next
                            // unmasked character. Example: "abcd" with the word "bc" becomes
                            // "a**d".
                            i = (i + word.Length) - 1;
                            // The first matching word in list order wins, not the longest one.
                            break;
                        }

                    }
                }
            }

            if (buffer == null)
            {
                return str;
            }

            return new string(buffer);
        }

        //BEGIN CSV
        public bool OpenIllegalWordCsvFile()
        {
            return true;
        }
        //END

        private Hashtable illWordTable;
    }
}
