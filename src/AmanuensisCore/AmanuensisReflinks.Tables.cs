/*
 * Static lookup tables for the partial class AmanuensisReflinks. The tables are a dictionary that
 * maps text fragments to pairs of strings, the markers "<" and ">", two Roman-numeral value maps,
 * and one regex built from a pattern held by AmanuensisParser. They are all created once, when the
 * type is initialized, and this file never changes them afterwards.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AmanuensisCore
{
    public static partial class AmanuensisReflinks
    {
        /// <summary>
        /// Item1 is empty for every key except " un. ", which maps to " 1 ". Item2 is empty for "
        /// un. " and " cf.". Keys that differ only by a space are separate entries: " sq." and
        /// "sq." both give " sq.", while "?" gives " ?" but " ?" gives "?".
        /// </summary>
        private static readonly Dictionary<string, Tuple<string, string>> substArray =
            new Dictionary<string, Tuple<string, string>> {
                {" ?", new Tuple<string,string>(string.Empty, "?")}, {"? ", new Tuple<string,string>(string.Empty, "?")}, {"?", new Tuple<string,string>(string.Empty, " ?")},
                {" un. ", new Tuple<string,string>(" 1 ", string.Empty)},
                {"interp. ", new Tuple<string,string>(string.Empty, " interp.")}, {" interp.", new Tuple<string,string>(string.Empty, " interp.")},
                {"inscr. ", new Tuple<string,string>(string.Empty, " inscr.")}, {" inscr.", new Tuple<string,string>(string.Empty, " inscr.")}, 
                {" i. f.", new Tuple<string,string>(string.Empty, " i. f.")}, {" in f.", new Tuple<string,string>(string.Empty, " in f.")}, {" med.", new Tuple<string,string>(string.Empty, " med.")}, {" cf.", new Tuple<string,string>(string.Empty, string.Empty)},
		        {" ff.", new Tuple<string,string>(string.Empty, " ff.")}, {" sq.", new Tuple<string,string>(string.Empty, " sq.")}, {"sq.", new Tuple<string,string>(string.Empty, " sq.")}, {" in.", new Tuple<string,string>(string.Empty, " in.")}, {"ff.", new Tuple<string,string>(string.Empty, " ff.")},
                {" Glossem", new Tuple<string,string>(string.Empty, " Glossem")}, {" echt", new Tuple<string,string>(string.Empty, " echt")}, {" verderbt.", new Tuple<string,string>(string.Empty, " verderbt.")}, {" verderbt", new Tuple<string,string>(string.Empty, " verderbt")}
            };

        private static readonly string indicatorPrevious = "<";
        private static readonly string indicatorForward = ">";
        /// <summary>
        /// The KeyCollection is a live view of substArray rather than a copy, so it always holds
        /// the same fixed key set. As with any Dictionary, the order in which it enumerates the
        /// keys is not specified.
        /// </summary>
        private static readonly Dictionary<string, Tuple<string, string>>.KeyCollection substArrayKeys = substArray.Keys;

        private static readonly Dictionary<string, int> romanToArabicMap = new Dictionary<string, int> {
            {"M",1000}, {"CM",900},  {"D",500},  {"CD",400},  {"C",100},   {"XC",90},   {"L",50},    {"XL",40},   {"X",10},    {"IX",9},   {"V",5},     {"IV",4},    {"I",1}
        };

        /// <summary>
        /// This map holds single characters in both cases, so a character-by-character conversion
        /// accepts "xiv" as well as "XIV". The largest value, 1000, fits easily in a short.
        /// </summary>
        private static readonly Dictionary<char, short> romanToArabicMap2 = new Dictionary<char, short> {
            {'M',1000},
            {'D',500},
            {'C',100},
            {'L',50},
            {'X',10},
            {'V',5},
            {'I',1},
            {'m',1000},
            {'d',500},
            {'c',100},
            {'l',50},
            {'x',10},
            {'v',5},
            {'i',1}
        };

        /// <summary>
        /// The pattern text is taken from AmanuensisParser.xmlRefRegexp, and the regex is created
        /// without any RegexOptions.
        /// </summary>
        private static readonly Regex xmlRefRegexp = new Regex(AmanuensisParser.xmlRefRegexp);
    }
}
