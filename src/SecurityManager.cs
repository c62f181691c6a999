/*
 * Rates a password by running it through a fixed chain of checks and returning the first
 * PasswordStrength that applies, or HighSecurity when none does. The chain tests emptiness, length
 * and the mix of letters, digits and other characters first, then repeated, consecutive,
 * keyboard-run, doubled and neighbouring characters, and last a list of common passwords. The
 * keyboard checks share one 46-key layout string, read as rows of 13, 12, 11 and 10 keys, and a
 * parallel shifted string that maps each shifted character to its unshifted key. The
 * common-password list is a static field filled on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ServiceManagerApp
{
    public class SecurityManager
    {
        private static List<string> passwordList = new List<string>();

        public enum PasswordStrength
        {
            //No password complexity applied
            Blank,

            //Easily detectable lengths
            LengthUnderEight,

            //No numbers at all (letters only)
            NoNumbers,
        
            //No letters at all (digits only)
            NoLetters,

            //Minimum length requirement not satisfied despite symbols are conjuncted
            LengthUnderTenAndNoSymbols,
        
            //Repeated letters and numbers, and/or small number of different numbers
            RepeatedValue,
        
            //Consecutive letters and numbers
            ConsecutiveValue,
        
            //At least one symbol composed, and no fatal errors exist; Security Confirmed
            SecurityConfirm,

            //Consecutive Keys
            ConsecutiveKeboard,

            //Iterative Patterns
            IterativePatterns,
        
            //Neigborring Keys
            NeighboringKeys,

            //Exist bad password in a password
            ContainBadPassword,

            //High Security
            HighSecurity,
        }

        /// <summary>
        /// Passwords of 8 or 9 characters need a character other than an ASCII letter or digit;
        /// from 10 characters on they pass without one.
        /// </summary>
        private const int MinimumLength = 8;
        private const int MinimumLengthWithoutSymbols = 10;

        // Repeat the same character at least the <number> of times
        private const int RepeatLimitation = 4;

        // Increment the same character at least the <number> of times
        private const int ConsecutiveLimitation = 4;

        // Keyboad Sequnce Limitation
        private const int KeyboardConcecutiveLimitation = 4;

        // Minimum number of lengths to allow pattern words repeated
        private const int PatternWordMinimumLength = 2;
        private const string KeyboardCharacters     = "1234567890-=\\qwertyuiop[]asdfghjkl;'zxcvbnm,./";
        /// <summary>
        /// Lines up position for position with KeyboardCharacters, so ChangeShiftValues can swap a
        /// shifted character for the key under it, such as '!' for '1' or 'Q' for 'q'.
        /// </summary>
        private const string KeyboardShiftCharacters = "!@#$%^&*()_+|QWERTYUIOP{}ASDFGHJKL:\"ZXCVBNM<>?";

        private SecurityManager()
        {
        }

        /// <summary>
        /// Each check returns at once, so a password failing several is reported by the earliest:
        /// one with neither letters nor digits gives NoLetters, and a run like "qwer", also a chain
        /// of neighbouring keys, gives ConsecutiveKeboard.
        /// </summary>
        public static SecurityManager.PasswordStrength CheckPasswordStrength(string password)
        {
            var regexToAssertDigit = "[0-9]+";
            var regexToAssertLetter = "[a-zA-Z]+";
            // Any character outside ASCII letters and digits, a space included, counts as a
            // symbol.
            var regexToAssertSymbol = "[^a-zA-Z0-9]+";

            if (string.IsNullOrEmpty(password))
                return SecurityManager.PasswordStrength.Blank;

            if (password.Length < MinimumLength)
                return SecurityManager.PasswordStrength.LengthUnderEight;

            bool bLetter, bDigit, bSymbol;

            bLetter = Regex.IsMatch(password, regexToAssertLetter, RegexOptions.ECMAScript);
            bDigit = Regex.IsMatch(password, regexToAssertDigit, RegexOptions.ECMAScript);

            if (!bLetter)
                return SecurityManager.PasswordStrength.NoLetters;

            if (!bDigit)
                return SecurityManager.PasswordStrength.NoNumbers;

            bSymbol = Regex.IsMatch(password, regexToAssertSymbol, RegexOptions.ECMAScript);

            if (password.Length < MinimumLengthWithoutSymbols && !bSymbol)
            {
                return SecurityManager.PasswordStrength.LengthUnderTenAndNoSymbols;                
            }

            if (IsRepeatedValue(password, RepeatLimitation))
                return SecurityManager.PasswordStrength.RepeatedValue;

            if (IsConsecutiveValue(password, ConsecutiveLimitation))
                return SecurityManager.PasswordStrength.ConsecutiveValue;

            if (IsConsecutiveKey(password, KeyboardConcecutiveLimitation))
                return SecurityManager.PasswordStrength.ConsecutiveKeboard;

            if( IsIterativeValue(password, PatternWordMinimumLength))
                return SecurityManager.PasswordStrength.IterativePatterns;

            if( IsNeighboringValue(password, KeyboardConcecutiveLimitation))
                return SecurityManager.PasswordStrength.NeighboringKeys;

            if (IsContainBadPassword(password))
                return SecurityManager.PasswordStrength.ContainBadPassword;

            return SecurityManager.PasswordStrength.HighSecurity;
        }

        /// <summary>
        /// True when count equal characters stand in a row; the inner loop compares the count − 1
        /// adjacent pairs of each window, so "ab1111c" with count 4 hits at index 2.
        /// </summary>
        public static bool IsRepeatedValue(string input, int count)
        {
            if (string.IsNullOrEmpty(input))
                return false;

            var length = input.Length;
            if (length < count)
                return false;

            for (int i = 0; i <= length - count; i++)
            {
                bool hit = true;
                for (int j = i; j < i + count - 1; j++)
                {
                    if (!input[j].Equals(input[j + 1]))
                        hit = false;
                }

                if (hit)
                    return hit;
            }

            return false;
        }

        public static bool IsConsecutiveKey(string input, int count)
        {
            // Spaces separate the keyboard rows so a window cannot run from the end of one row
            // into the next; the reversed copy catches right-to-left runs such as "rewq".
            string sInput = "`1234567890-=\\ qwertyuiop[] asdfghjkl;' zxcvbnm,./";
            char[] arrInput = sInput.ToArray();
            Array.Reverse(arrInput);
            string sReverse = new String(arrInput);

            if (string.IsNullOrEmpty(input))
                return false;

            // Shift Key 에 의한 값 대치
            ChangeShiftValues(ref input);

            // Shifted input is compared unshifted, so "!@#$" matches as "1234"; the caller's
            // string is unchanged because only this method's parameter is replaced.
            var length = input.Length;
            if (length < count)
                return false;

            for (int i = 0; i <= length - count; i++)
            {
                string sSubstring = input.Substring(i, count);
                if (sInput.Contains(sSubstring) || sReverse.Contains(sSubstring))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// First looks for count characters whose codes rise by one at each step, then for count
        /// characters whose codes fall by one, such as "1234" or "dcba".
        /// </summary>
        public static bool IsConsecutiveValue(string input, int count)
        {
            if (string.IsNullOrEmpty(input))
                return false;

            var length = input.Length;
            if (length < count)
                return false;

            for (int i = 0; i <= length - count; i++)
            {
                bool hit = true;
                for (int j = i; j < i + count - 1; j++)
                {
                    if (Convert.ToInt32(input[j]) + 1 != Convert.ToInt32(input[j + 1]))
                        hit = false;
                }

                if (hit)
                    return hit;
            }


            // After the decrement each backward window still covers the original count characters:
            // for "x4321" with count 4, i = 4 checks '1' below '2', '2' below '3' and '3' below
            // '4'.
            count--;
            for (int i = length - 1; i >= count; i--)
            {
                bool hit2 = true;
                for (int j = i; j >= i - count + 1; j--)
                {
                    if (Convert.ToInt32(input[j]) + 1 != Convert.ToInt32(input[j - 1]))
                        hit2 = false;
                }

                if (hit2)
                    return hit2;
            }

            return false;
        }

        /// <summary>
        /// True when some substring of at least minimumLength characters and at most half the input
        /// appears twice back to back; the parameter itself grows as the window length, so in
        /// "ab12ab12" the four-character "ab12" doubled is found.
        /// </summary>
        public static bool IsIterativeValue(string input, int minimumLength)
        {
            if (string.IsNullOrEmpty(input))
                return false;

            int iLen = input.Length;

            if (iLen < minimumLength)
                return false;

            for (int maximumLength = iLen/2; maximumLength >= minimumLength; minimumLength++ )
            {
                for (int i = 0; i <= iLen - minimumLength; i++)
                {
                    string sSubString = input.Substring(i, minimumLength);

                    sSubString = string.Format("{0}{1}", sSubString, sSubString);

                    if (input.Contains(sSubString))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when count characters in a row each step to a neighbouring key of the one before,
        /// such as "qwsx". A repeated character never counts, since a key is not its own neighbour.
        /// </summary>
        public static bool IsNeighboringValue(string input, int count)
        {
            if (string.IsNullOrEmpty(input))
                return false;

            // Shift Key 에 의한 값 대치
            ChangeShiftValues(ref input);

            var length = input.Length;
            if (length < count)
                return false;

            for (int i = 0; i <= length - count; i++)
            {
                bool hit = true;
                for (int j = i; j < i + count - 1; j++)
                {
                    if (!GetNeighboringKeys(input[j]).Contains(input[j + 1]))
                        hit = false;
                }

                if (hit)
                    return hit;
            }

            return false;
        }
        /// <summary>
        /// Matching is containment after lowering the input, so "MyPassWord9!" holds "password";
        /// the entries are already lowercase.
        /// </summary>
        public static bool IsContainBadPassword(string input)
        {
            // 예제 비밀번호 리스트 채우기
            if (passwordList.Count == 0)
            {
                passwordList.Add("password");
                passwordList.Add("iloveyou");
                passwordList.Add("monkey");
                passwordList.Add("master");
                passwordList.Add("sunshine");
                passwordList.Add("superman");
                passwordList.Add("ashley");
                passwordList.Add("shadow");
                passwordList.Add("letmein");
                passwordList.Add("trustno1");
                passwordList.Add("bailey");
                passwordList.Add("michael");
                passwordList.Add("dragon");
                passwordList.Add("qazwsx");
                passwordList.Add("baseball");
                passwordList.Add("passw0rd");
            }

            if (passwordList.Exists(item => input.ToLowerInvariant().Contains(item)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Keys at grid distance below 2, so straight neighbours and diagonals but never the key
        /// itself; rows have no offset, and 's' yields "qweadzxc".
        /// </summary>
        public static string GetNeighboringKeys(char key)
        {
            var neighboors = new StringBuilder();

            foreach (var item in KeyboardCharacters.ToArray())
            {
                if (item != key && GetKeyDistance(item, key) < 2)
                    neighboors.Append(item);

            }

            return neighboors.ToString();
        }

        /// <summary>
        /// Characters outside the shifted string, lowercase letters and digits among them, are
        /// copied unchanged.
        /// </summary>
        private static void ChangeShiftValues(ref string input)
        {
            // Shift Key 에 의한 값 대치
            if (string.IsNullOrEmpty(input))
                return;

            var newInput = new StringBuilder();
            foreach (var item in input)
            {
                if (KeyboardShiftCharacters.Contains(item))
                {
                    newInput.Append(KeyboardCharacters[KeyboardShiftCharacters.IndexOf(item)]);
                }
                else
                {
                    newInput.Append(item);
                }
            }

            input = newInput.ToString();
        }

        /// <summary>
        /// Straight-line distance on the row and column grid: adjacent keys give 1, diagonal ones
        /// √2.
        /// </summary>
        private static double GetKeyDistance(char key1, char key2)
        {
            return Math.Sqrt(Math.Pow(ColumnOf(key2) - ColumnOf(key1), 2) + Math.Pow(RowOf(key2) - RowOf(key1), 2));
        }

        /// <summary>
        /// Subtracts the row lengths 13, 12, 11 and 10 in turn until the index goes negative; the
        /// number of rows passed is the row. 'w' at index 14: 14 − 13 = 1, then 1 − 12 &lt; 0, so
        /// row 1. A character missing from the layout has index −1 and lands in row 0.
        /// </summary>
        private static int RowOf(char key)
        {
            var index = KeyboardCharacters.IndexOf(key);
            var rowLength = 13;
            for (int i = 0; i < 4; i++)
            {
                index -= rowLength;
                if (index < 0)
                    return i;
                rowLength -= 1;
            }
            return 0;
        }

        /// <summary>
        /// Same walk, but adding back the last row length gives the position within that row: 'w'
        /// gives 1 − 12 + 12 = 1. A character missing from the layout gets column −1.
        /// </summary>
        private static int ColumnOf(char key)
        {
            var index = KeyboardCharacters.IndexOf(key);
            var rowLength = 13;
            for (int i = 0; i < 4; i++)
            {
                index -= rowLength;
                if (index < 0)
                    return index + rowLength;

                rowLength -= 1;
            }
            return 0;
        }
    }
}
