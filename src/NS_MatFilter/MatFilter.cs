using NS_MatFilter.NS_API;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NS_MatFilter
{
    /// <summary>
    /// Chat filter: removes listed words as substrings and then puts the original spaces back. Uses
    /// static buffers, so it is not reentrant or thread-safe.
    /// </summary>
    public class MatFilter
    {
        private static List<int> spacesIndexesList = new List<int>();
        private static List<string> workStringList = new List<string>();

        public static string ReplaceMatWordsTo_romashka(string _sentence)
        {
            // Digit 0 becomes the letter o before lowercasing, so "0" used in place of "o" still
            // matches list entries.
            _sentence = _sentence.Replace("0", "o");
            _sentence = _sentence.ToLower();

            // Punctuation is removed but whitespace kept, so Spaceprocessing can record where each
            // space was.
            _sentence = DeleteNoLettersOrDigits(_sentence);
            // Spaces are removed so words split by spaces still match, e.g. "s e x" becomes "sex".
            _sentence = Spaceprocessing(_sentence);

            // Entries lose their spaces and punctuation as the text did, so "shut up" still
            // matches.
            foreach (var item in MatsListRU.stringArr.Select(DeleteNoLettersNoDigitsAndSpaces))
            {
                // Each match is marked letter for letter, so the recorded spaces keep their
                // positions; the marks become a single space once the spaces are back.
                _sentence = _sentence.Replace(item, new string('\0', item.Length));
            }
            foreach (var item in MatsListEN.stringArr.Select(DeleteNoLettersNoDigitsAndSpaces))
            {
                _sentence = _sentence.Replace(item, new string('\0', item.Length));
            }
            _sentence = SpaceprocessingReturn(_sentence);
            _sentence = System.Text.RegularExpressions.Regex.Replace(_sentence, "\0([\0 ]*\0)?", " ");

            return _sentence;
        }

        private static string DeleteNoLettersNoDigitsAndSpaces(string _inString)
        {
            return new string(_inString.Where(c => char.IsLetterOrDigit(c)).ToArray());
        }

        private static string DeleteNoLettersOrDigits(string _inString)
        {
            return new string(_inString.Where(c => char.IsLetterOrDigit(c) || char.IsWhiteSpace(c)).ToArray());
        }
        /// <summary>
        /// Records the index of every plain space in spacesIndexesList, then returns the text
        /// without spaces; SpaceprocessingReturn relies on that list.
        /// </summary>
        private static string Spaceprocessing(string _str)
        {
            spacesIndexesList.Clear();
            workStringList.Clear();

            for (int i = 0; i < _str.Length; i++)
            {
                workStringList.Add(_str[i] + string.Empty);
            }

            string resStr = string.Empty;
            for (int i = 0; i < workStringList.Count; i++)
            {
                //Find and remember space
                if (workStringList[i] == " ")
                {
                    spacesIndexesList.Add(i);

                    //and replace space to empty
                    workStringList[i] = string.Empty;
                }

                resStr += workStringList[i];
            }

            return resStr;
        }

        /// <summary>
        /// Puts spaces back using the recorded indexes, consuming the list from the front; expects
        /// Spaceprocessing to have run first on the same call.
        /// </summary>
        private static string SpaceprocessingReturn(string _str)
        {
            workStringList.Clear();
            for (int i = 0; i < _str.Length; i++)
            {
                workStringList.Add(_str[i] + string.Empty);
            }

            string resStr = string.Empty;
            int addSpaceCounter = 0;
            for (int i = -1; i < workStringList.Count; i++)
            {
                if (i >= 0) resStr += workStringList[i];

                // Spaces are inserted after output char i (before the first one for i=-1) while i
                // plus the spaces already added is one less than the next recorded index; e.g.
                // "ab cd" records 2, so after "b" (i=1) a space is added.
                while ((spacesIndexesList.Count > 0)
                    &&
                    (i + addSpaceCounter == spacesIndexesList[0] - 1)
                )
                {
                    resStr += " ";
                    addSpaceCounter++;
                    spacesIndexesList.RemoveAt(0);
                }
            }



            return resStr;
        }
    }
}
