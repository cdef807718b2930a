/*
 * Lazily created singleton that keeps Language entries in the order they were added and hands them
 * out by list position.
 */
using UnityEngine;
using System.Collections;

namespace Config
{
    public class LanguageCfg
    {
        private static LanguageCfg s;

        private LanguageCfg()
        {
            languageList = new ArrayList();
        }

        public static LanguageCfg Instance()
        {
            if (s == null)
            {
                s = new LanguageCfg();
            }

            return s;
        }

        /// <summary>
        /// Same effect as ClearAllLanguage.
        /// </summary>
        public void UnInitial()
        {
            this.languageList.Clear();
        }

        public void AddLanguage(Language language)
        {
            this.languageList.Add(language);
        }

        public Language GetLanguage(int index)
        {
            // Index is the list position starting at 0, not Language.index. An out-of-range value
            // makes ArrayList throw.
            return this.languageList[index] as Language;
        }

        public void ClearAllLanguage()
        {
            this.languageList.Clear();
        }

        public int GetLanguageCount()
        {
            return languageList.Count;
        }

        ArrayList languageList;
    }
}
