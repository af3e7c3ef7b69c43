/*
 * Checks an email shape: exactly one @, neither first nor last, plus a match of the pattern
 * somewhere within the string.
 */
using UnityEngine;

using System.Text.RegularExpressions;

public static class StringExtensions 
{
   public static bool IsValidEmail(this string str)
   {
      if (string.IsNullOrEmpty(str))
         return false;

      var index = str.IndexOf('@');
      var lastIndex = str.LastIndexOf('@');
      if (index <= 0 || lastIndex != index || index >= str.Length - 1)
         return false;       

      return Regex.IsMatch(str, @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
   }
}
