/*
 * Splits a tutorial config entry such as Name(a, b(c,d), e) into a class name and a list of
 * trimmed parameters, keeping commas that sit inside nested parentheses.
 */
#region using

using System.Text.RegularExpressions;
using System.Collections.Generic;

#endregion

#region TutorialConfigString

public class TutorialConfigString
{
    #region static fields

    static readonly Regex CLASS_REGEX = new Regex(@"^(\w+)\((.*)\)$");
    /// <summary>
    /// Matches one leading parameter up to its top-level comma. Balancing groups track open
    /// parentheses, and the final check fails the match while any remain open.
    /// </summary>
    static readonly Regex PARAM_REGEX = new Regex(@"^[^,\(\)]+((?'open'\([^\(\)]*)*(?'-open'\)[^\(\)]*?)*)*(?(open)(?!)),");

    #endregion
    

    #region public static methods

    public static TutorialConfigString Parse(string configStr)
    {
        TutorialConfigString result = new TutorialConfigString();

        Match match = CLASS_REGEX.Match(configStr);
        result.className = match.Groups[1].Value;

        string remainParams = match.Groups[2].Value;



        while (true)
        {
            match = PARAM_REGEX.Match(remainParams);
            if (!match.Success)
            {
                break;
            }

            string param = match.Groups[0].Value;
            string parsedParam = param.Substring(0, param.Length - 1).Trim();
            result.param.Add(parsedParam);
            // From "a, b(c,d), e" this loop takes "a", then "b(c,d)", leaving " e".
            remainParams = remainParams.Substring(param.Length);
        }

        // The remainder is always added, so "Name()" yields one empty parameter.
        result.param.Add(remainParams.Trim());

        return result;
    }

    #endregion
    

    #region public fields

    public string className;
    public List<string> param = new List<string>();

    #endregion
}

#endregion
