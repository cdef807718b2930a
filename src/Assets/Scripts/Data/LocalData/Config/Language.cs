/*
 * Pairs a language's numeric index, one of the three constants for simplified Chinese, traditional
 * Chinese and English, with its display string.
 */
using UnityEngine;

namespace Config
{
    public class Language
    {
        public const int LanguageIndex_SimplifiedChinese = 1;
        public const int LanguageIndex_TraditionalChinese = 2;
        public const int LanguageIndex_English = 3;
        public int index;
        public string language;
        public Language() { }
        public void Init(int Index, string sLanguage)
        {
            index = Index;
            language = sLanguage;
        }

    }
}
