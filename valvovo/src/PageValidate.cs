/*
 * Provides static string checks built on regular expressions kept in shared static fields, plus
 * one check that attempts a date conversion. Each regex method passes its input straight to
 * IsMatch, which throws ArgumentNullException on null. IsDateTime instead reports null as valid,
 * because Convert.ToDateTime returns DateTime.MinValue for a null string.
 */
using System;
using System.Text.RegularExpressions;


/// <summary>
/// 常用的验证类
/// </summary>
namespace valvovo
{
    public class PageValidate
    {
        #region 私有定义

        /// <summary>
        /// These patterns use [0-9], which accepts only ASCII digits, unlike \d. Each is anchored
        /// with ^ and $, and $ also matches before a final newline, so "12\n" passes IsNumber.
        /// </summary>
        private static Regex RegNumber = new Regex("^[0-9]+$");
        private static Regex RegNumberSign = new Regex("^[+-]?[0-9]+$");
        /// <summary>
        /// The fraction is optional but needs digits on both sides of the dot: "3.14" and "3" pass,
        /// while "3." and ".5" fail.
        /// </summary>
        private static Regex RegDecimal = new Regex("^[0-9]+([.][0-9]+)?$");
        private static Regex RegDecimalSign = new Regex("^[+-]?[0-9]+([.][0-9]+)?$");
        /// <summary>
        /// Requires dot-separated runs of word characters or hyphens, then an @, then one or more
        /// labels each ending in a dot, then at least two ASCII letters. Here \w also matches
        /// non-ASCII letters.
        /// </summary>
        private static Regex RegEmail = new Regex(@"^[\w-]+(\.[\w-]+)*@([\w-]+\.)+[A-Za-z]{2,}$");
        /// <summary>
        /// Not anchored, so one character from U+4E00 to U+9FA5 anywhere in the input makes
        /// IsHasCHZN true.
        /// </summary>
        private static Regex RegCHZN = new Regex("[\u4e00-\u9fa5]");

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public PageValidate()
        {
        }
        #endregion

        #region 验证数据类型（字符类型/日期/数字）的合法性/验证邮箱地址是否正确
        /// <summary>
        /// 是否是数字
        /// </summary>
        /// <param name="inputData">输入的字符</param>
        /// <returns>true false</returns>
        public static bool IsNumber(string inputData)
        {
            // Needs at least one digit and nothing else: "007" passes, while "" and "-5" fail.
            return RegNumber.IsMatch(inputData);
        }

        /// <summary>
        /// 是否是数字，可带正负号
        /// </summary>
        /// <param name="inputData">输入的字符</param>
        /// <returns>true false</returns>
        public static bool IsNumberSign(string inputData)
        {
            // Allows one optional sign before the digits: "-5" and "+5" pass, and a bare "+"
            // fails.
            return RegNumberSign.IsMatch(inputData);
        }

        /// <summary>
        /// 是否是浮点数
        /// </summary>
        /// <param name="inputData">输入的字符</param>
        /// <returns>true false</returns>
        public static bool IsDecimal(string inputData)
        {
            return RegDecimal.IsMatch(inputData);
        }


        /// <summary>
        /// 是否是浮点数，可带正负号
        /// </summary>
        /// <param name="inputData">输入的字符</param>
        /// <returns>true false</returns>
        public static bool IsDecimalSign(string inputData)
        {
            return RegDecimalSign.IsMatch(inputData);
        }


        /// <summary>
        /// 是否含有中文字符
        /// </summary>
        /// <param name="inputData">输入的字符</param>
        /// <returns>true false</returns>
        public static bool IsHasCHZN(string inputData)
        {
            return RegCHZN.IsMatch(inputData);
        }


        /// <summary>
        /// 是否是邮箱地址
        /// </summary>
        /// <param name="inputData">输入的字符</param>
        /// <returns>true false</returns>
        public static bool IsEmail(string inputData)
        {
            return RegEmail.IsMatch(inputData);
        }


        /// <summary>
        /// 是否为日期型字符串
        /// 2008-05-08 22:23:01
        /// </summary>
        /// <param name="inputData">日期字符串(2008-05-08)</param>
        /// <returns></returns>
        public static bool IsDateTime(string inputData)
        {
            try
            {
                // Parsing follows the current culture, so the same text can pass under one culture
                // and fail under another. Any exception from the conversion becomes false.
                Convert.ToDateTime(inputData);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
