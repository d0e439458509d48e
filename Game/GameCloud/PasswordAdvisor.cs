using System;
using System.Text.RegularExpressions;


namespace GameCloud
{
    /// <summary>
    /// The password Score
    /// </summary>
    public enum PasswordScore
    {
        Blank = 0,
        VeryWeak = 1,
        Weak = 2,
        Medium = 3,
        Strong = 4,
        VeryStrong = 5
    }

    /// <summary>
    /// Notification callback
    /// </summary>
    public delegate void funcOnNotify(object obj);

    /// <summary>
    /// Advisor for password
    /// </summary>
    public class PasswordAdvisor
    {
        public enum PasswordRules
        {
            Digit = 0x0001,				// Enter this option when there is at least 1 digit
            UpperCase = 0x0002,			// Enter this option when thereis at least 1 upper case letter
            LowerCase = 0x0004,			// Enter this option when thereis at least 1 lower case letter
            MixedCase = UpperCase | LowerCase,
            SpecialChar = 0x0008,		// Enter this option when thereis at least 1 special character
            All = MixedCase | SpecialChar | Digit,       //All rules turn on
            None = 0x0000                                //All rules turn off
        }


        /// <summary>
        /// Check if the password is valid
        /// </summary>
        /// <param name="password">Password</param>
        /// <param name="rules">The password rules</param>
        /// <param name="ruleOutList">The banned words</param>
        /// <returns></returns>
        public static bool IsPasswordValid(string password, PasswordRules rules, params string[] ruleOutList)
        {
            bool result = true;
            string validList = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

            if (Convert.ToBoolean(rules & PasswordRules.LowerCase))
            {
                result &= (password.IndexOfAny("abcdefghijklmnopqrstuvwxyz".ToCharArray()) >= 0);
            }

            if (Convert.ToBoolean(rules & PasswordRules.UpperCase))
            {
                result &= (password.IndexOfAny("ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray()) >= 0);
            }

            if (Convert.ToBoolean(rules & PasswordRules.Digit))
            {
                result &= (password.IndexOfAny("0123456789".ToCharArray()) >= 0) ;
            }

            if (Convert.ToBoolean(rules & PasswordRules.SpecialChar))
            {
                result &= (password.Trim(validList.ToCharArray()).Length > 0);
            }

            if (ruleOutList != null)
            {
                for (int i = 0; i < ruleOutList.Length; i++ )
                {
                    result &= (password != ruleOutList[i]);
                }
            }
            return result;
        }


        /// <summary>
        /// Check the password strength
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public static PasswordScore CheckStrength(string password)
        {
            int score = 1;
            if (password.Length < 1)
            {
                return PasswordScore.Blank;
            }
            if (password.Length < 4)
            {
                return PasswordScore.VeryWeak;
            }

            if (password.Length >= 6)
            {
                score++;
            }
            if (password.Length >= 12)
            {
                score++;
            }
            if (Regex.IsMatch(password, @"\d+"))
            {
                score++;
            }
            if (Regex.IsMatch(password, @"[a-z]") && Regex.IsMatch(password, @"[A-Z]"))
            {
                score++;
            }

            if (Regex.IsMatch(password, @"[!@#\$%\^&\*\?_~\-\(\);\.\+:]+"))
            {
                score++;
            }

            return (PasswordScore)Math.Min(score, (int)PasswordScore.VeryStrong);
        }

    }
}
