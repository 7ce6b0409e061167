/*
 * Parses one legal citation that names two positions, either two separate places or the two ends
 * of a range, into two link targets and two matching labels. The input is trimmed and passed
 * through the shared substitution table. It is then tried against a fixed sequence of regular
 * expressions anchored at both ends, and the first one that matches fills all four outputs and
 * returns, so earlier patterns win wherever two could match. Most branches build the target from
 * parts separated by ", " and the label from the same parts joined by dots, writing 0 where the
 * citation has pr. or no deeper level. Branches whose pattern contains a dash set intervalChar to
 * an em dash instead of the default semicolon; when nothing matches, the method returns false with
 * all four strings null.
 */
using System;
using System.Text.RegularExpressions;
// ReSharper disable UseRawString
// ReSharper disable StringLiteralTypo
// ReSharper disable InconsistentNaming
#pragma warning disable CA1860

namespace AmanuensisCore;

public static partial class AmanuensisReflinks
{
	/// <summary>
	/// Returns true when one of the patterns below recognises reflink. targetLink1 and labelLink1
	/// then describe the first cited position, and targetLink2 and labelLink2 the second.
	/// intervalChar tells how the two are joined: ';' for two separate places, '—' for a range. The
	/// two Nov. Val. branches return the combined result of NovValFormat rather than a plain true.
	/// </summary>
	public static bool TransformRefLinkWithLabel(string reflink, out string? targetLink1, out string? labelLink1,
		out string? targetLink2, out string? labelLink2, out char intervalChar)
	{
		// This is the default separator. Only the branches whose pattern contains a dash overwrite
		// it, so every other successful return, and the false return, leaves ';'.
		intervalChar = ';';
		// Trimming first lets every pattern anchor with ^ and $ without having to allow for
		// leading or trailing whitespace.
		reflink = reflink.Trim();
		// Each key of substArrayKeys found in the text is replaced by Item1 of its substArray
		// entry, in the order the keys are enumerated. A later key is therefore matched against
		// text already changed by earlier replacements, and every pattern below sees only the
		// substituted text.
		foreach (var f in substArrayKeys)
		{
			if (reflink.Contains(f, StringComparison.CurrentCulture)) reflink = reflink.Replace(f, substArray[f].Item1);
		}

		// In most patterns the final .? accepts any single trailing character, not only a dot. The
		// captured (C|D|I) letter becomes the prefix of both links, and groups 5 and 6 here are
		// the book and title that both links share.
		var theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+)\. ([0-9]+) § ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
		if (theMatch.Success) //l. 1. 23 § 4 C. 1, 2
		{
			// Example: 'l. 1. 23 § 4 C. 1, 2' gives 'C. 1, 2, 1, 0' and label 'C.1.2.1.0', then
			// 'C. 1, 2, 23, 4' and label 'C.1.2.23.4'. The first lex gets paragraph 0, and the §
			// number attaches only to the second lex.
			targetLink1 = $"{theMatch.Groups[4].Value}. {theMatch.Groups[5].Value}, {theMatch.Groups[6].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"{theMatch.Groups[4].Value}. {theMatch.Groups[5].Value}, {theMatch.Groups[6].Value}, {theMatch.Groups[2].Value}, {theMatch.Groups[3].Value}";
			labelLink2 = $"{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[2].Value}.{theMatch.Groups[3].Value}";
			return true;
		}

		// Both links share lex group 1 and differ only in paragraph.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+) § ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$"); //l. 1 § 23. 4 C. 1, 2
		if (theMatch.Success)
		{
			// Example: 'l. 1 § 23. 4 C. 1, 2' gives 'C. 1, 2, 1, 23' and 'C. 1, 2, 1, 4'.
			targetLink1 = $"{theMatch.Groups[4].Value}. {theMatch.Groups[5].Value}, {theMatch.Groups[6].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[2].Value}";
			labelLink1 = $"{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[2].Value}";
			targetLink2 = $"{theMatch.Groups[4].Value}. {theMatch.Groups[5].Value}, {theMatch.Groups[6].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[3].Value}";
			labelLink2 = $"{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[3].Value}";
			return true;
		}

		// A 'C. Th.' citation cannot be taken by the first pattern, because (C|D|I)\. there must
		// be followed by a space and digits. The relative order of these two patterns therefore
		// does not matter.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+)\. ([0-9]+) § ([0-9]+) C\. Th\. ([0-9]+), ([0-9]+).?$");
		if (theMatch.Success) //l. 1. 23 § 4 C. Th. 1, 2
		{
			// Output uses the fixed prefix 'CTh.' in place of the matched 'C. Th.', with book and
			// title from groups 4 and 5. As in the first pattern, the first lex gets paragraph 0
			// and the second lex gets the § number.
			targetLink1 =
				$"CTh. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 =
				$"CTh.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 =
				$"CTh. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[2].Value}, {theMatch.Groups[3].Value}";
			labelLink2 =
				$"CTh.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[2].Value}.{theMatch.Groups[3].Value}";
			return true;
		}

		// pr. after the first lex is written as paragraph 0, and the § number belongs to the
		// second lex. So 'l. 1 pr. 23 § 4 C. 1, 2' yields 'C. 1, 2, 1, 0' and 'C. 1, 2, 23, 4'.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+) pr\. ([0-9]+) § ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$"); //l. 1 pr. 23 § 4 C. 1, 2
		if (theMatch.Success)
		{
			targetLink1 = $"{theMatch.Groups[4].Value}. {theMatch.Groups[5].Value}, {theMatch.Groups[6].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"{theMatch.Groups[4].Value}. {theMatch.Groups[5].Value}, {theMatch.Groups[6].Value}, {theMatch.Groups[2].Value}, {theMatch.Groups[3].Value}";
			labelLink2 = $"{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[2].Value}.{theMatch.Groups[3].Value}";
			return true;
		}

		// This pattern has no § group, so the source letter moves to group 3 and book and title
		// move to groups 4 and 5.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+)\. ([0-9]+) pr\. (C|D|I)\. ([0-9]+), ([0-9]+).?$"); //l. 1. 23 pr. C. 1, 2
		if (theMatch.Success)
		{
			// Two leges, the second cited at pr., so both links end in 0. Example: 'l. 1. 23 pr.
			// C. 1, 2' gives 'C. 1, 2, 1, 0' and 'C. 1, 2, 23, 0'.
			targetLink1 = $"{theMatch.Groups[3].Value}. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"{theMatch.Groups[3].Value}. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[2].Value}, 0";
			labelLink2 = $"{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[2].Value}.0";
			return true;
		}
		
		// This is the comma form of '§ 2. 3': both paragraph numbers belong to lex group 1.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+) § ([0-9]+), ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$"); //l. 1 § 2, 3 C. 4, 5
		if (theMatch.Success)
		{
			// Example: 'l. 1 § 2, 3 C. 4, 5' gives 'C. 4, 5, 1, 2' and 'C. 4, 5, 1, 3'.
			targetLink1 = $"{theMatch.Groups[4].Value}. {theMatch.Groups[5].Value}, {theMatch.Groups[6].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[2].Value}";
			labelLink1 = $"{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[2].Value}";
			targetLink2 = $"{theMatch.Groups[4].Value}. {theMatch.Groups[5].Value}, {theMatch.Groups[6].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[3].Value}";
			labelLink2 = $"{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[3].Value}";
			return true;
		}
		
		// This pattern requires ' pr. ' directly before the source letter, and the next pattern
		// forbids it. No text can match both, and they build identical outputs.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+) pr\. ([0-9]+) pr\. (C|D|I)\. ([0-9]+), ([0-9]+).?$"); //l. 1 pr. 123 pr. C. 1, 2
		if (theMatch.Success)
		{
			targetLink1 = $"{theMatch.Groups[3].Value}. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"{theMatch.Groups[3].Value}. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[2].Value}, 0";
			labelLink2 = $"{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[2].Value}.0";
			return true;
		}
		
		// The second lex has no pr. after it, yet it still gets paragraph 0, just as in the
		// pattern above.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+) pr\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$"); //l. 1 pr. 123 C. 1, 2
		if (theMatch.Success)
		{
			targetLink1 = $"{theMatch.Groups[3].Value}. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"{theMatch.Groups[3].Value}. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[2].Value}, 0";
			labelLink2 = $"{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[2].Value}.0";
			return true;
		}

		// pr. and § here refer to the same lex, so both links use group 1, and only the paragraph
		// changes, from 0 to the § number.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+) pr\. § ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$"); //l. 1 pr. § 2 C. 3, 4
		if (theMatch.Success)
		{
			targetLink1 = $"{theMatch.Groups[3].Value}. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"{theMatch.Groups[3].Value}. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[2].Value}";
			labelLink2 = $"{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[2].Value}";
			return true;
		}

		// A plain pair of leges with no paragraph. Each link is written with paragraph 0: 'l. 1. 2
		// C. 3, 4' gives 'C. 3, 4, 1, 0' and 'C. 3, 4, 2, 0'.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$"); //l. 1. 2 C. 3, 4
		if (theMatch.Success)
		{
			targetLink1 = $"{theMatch.Groups[3].Value}. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"{theMatch.Groups[3].Value}. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[2].Value}, 0";
			labelLink2 = $"{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[2].Value}.0";
			return true;
		}

		// An optional space and one lowercase letter after the second paragraph are joined to it
		// without a space. The extra letter group pushes the source letter to group 5, and book
		// and title to groups 6 and 7.
		theMatch = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\. ([0-9]+) ?([a-z]) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
		if (theMatch.Success)
		{
			// l. 1 § 2. 3b C. 4, 5
			targetLink1 = $"{theMatch.Groups[5].Value}. {theMatch.Groups[6].Value}, {theMatch.Groups[7].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[2].Value}";
			// With 'l. 1 § 2. 3 b C. 4, 5' the second link becomes 'C. 4, 5, 1, 3b' and its label
			// 'C.4.5.1.3b'.
			labelLink1 = $"{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[7].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[2].Value}";
			targetLink2 = $"{theMatch.Groups[5].Value}. {theMatch.Groups[6].Value}, {theMatch.Groups[7].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[3].Value}{theMatch.Groups[4].Value}";
			labelLink2 = $"{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[7].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[3].Value}{theMatch.Groups[4].Value}";
			return true;
		}
		
		// This is the Theodosian form of 'l. 1 pr. § 2'. Book and title come from groups 3 and 4,
		// and both links stay in lex 1.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+) pr\. § ([0-9]+) C\. Th\. ([0-9]+), ([0-9]+).?$"); //l. 1 pr. § 2 C. Th. 3, 4
		if (theMatch.Success)
		{
			// Example: 'l. 1 pr. § 2 C. Th. 3, 4' gives 'CTh. 3, 4, 1, 0' and 'CTh. 3, 4, 1, 2'.
			targetLink1 = $"CTh. {theMatch.Groups[3].Value}, {theMatch.Groups[4].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"CTh.{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"CTh. {theMatch.Groups[3].Value}, {theMatch.Groups[4].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[2].Value}";
			labelLink2 = $"CTh.{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[2].Value}";
			return true;
		}

		// A Theodosian pair of leges without paragraphs, so both links end in 0.
		theMatch = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) C\. Th\. ([0-9]+), ([0-9]+).?$");
		if (theMatch.Success) //l. 1.2 C. Th. 3, 4
		{
			targetLink1 = $"CTh. {theMatch.Groups[3].Value}, {theMatch.Groups[4].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"CTh.{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"CTh. {theMatch.Groups[3].Value}, {theMatch.Groups[4].Value}, {theMatch.Groups[2].Value}, 0";
			labelLink2 = $"CTh.{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[2].Value}.0";
			return true;
		}

		// In the Digest-only forms that follow, 3[0-2] limits the number after 'D.' to 30, 31 or
		// 32, and no title follows it, so the links have three parts. Any other number after 'D.'
		// without a title matches none of these four patterns.
		theMatch = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) § ([0-9]+) D\. (3[0-2]).?$"); //l. 1. 2 § 3 D. 31.
		if (theMatch.Success)
		{
			// Example: 'l. 1. 2 § 3 D. 31.' gives 'D. 31, 1, 0' and 'D. 31, 2, 3'.
			targetLink1 = $"D. {theMatch.Groups[4].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"D.{theMatch.Groups[4].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"D. {theMatch.Groups[4].Value}, {theMatch.Groups[2].Value}, {theMatch.Groups[3].Value}";
			labelLink2 = $"D.{theMatch.Groups[4].Value}.{theMatch.Groups[2].Value}.{theMatch.Groups[3].Value}";
			return true;
		}

		// Two leges of a Digest book in this range, the second at pr., so both links end in 0.
		theMatch = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) pr\. D\. (3[0-2]).?$"); //l. 1. 2 pr. D. 31.
		if (theMatch.Success)
		{
			targetLink1 = $"D. {theMatch.Groups[3].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"D.{theMatch.Groups[3].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"D. {theMatch.Groups[3].Value}, {theMatch.Groups[2].Value}, 0";
			labelLink2 = $"D.{theMatch.Groups[3].Value}.{theMatch.Groups[2].Value}.0";
			return true;
		}

		// One lex, from pr. (written as 0) to the § number.
		theMatch = Regex.Match(reflink, @"^l\. ([0-9]+) pr\. § ([0-9]+) D\. (3[0-2]).?$"); //l. 1 pr. § 2 D. 31.
		if (theMatch.Success)
		{
			targetLink1 = $"D. {theMatch.Groups[3].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"D.{theMatch.Groups[3].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"D. {theMatch.Groups[3].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[2].Value}";
			labelLink2 = $"D.{theMatch.Groups[3].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[2].Value}";
			return true;
		}

		// One lex with two paragraphs. Example: 'l. 1 § 2. 3 D. 31.' gives 'D. 31, 1, 2' and 'D.
		// 31, 1, 3'.
		theMatch = Regex.Match(reflink, @"^l\. ([0-9]+) § ([0-9]+)\. ([0-9]+) D\. (3[0-2]).?$"); //l. 1 § 2. 3 D. 31.
		if (theMatch.Success)
		{
			targetLink1 = $"D. {theMatch.Groups[4].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[2].Value}";
			labelLink1 = $"D.{theMatch.Groups[4].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[2].Value}";
			targetLink2 = $"D. {theMatch.Groups[4].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[3].Value}";
			labelLink2 = $"D.{theMatch.Groups[4].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[3].Value}";
			return true;
		}
		
		// Two leges without paragraphs.
		theMatch = Regex.Match(reflink, @"^l\. ([0-9]+)\. ([0-9]+) D\. (3[0-2]).?$"); //l. 1. 2 D. 31.
		if (theMatch.Success)
		{
			targetLink1 = $"D. {theMatch.Groups[3].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"D.{theMatch.Groups[3].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"D. {theMatch.Groups[3].Value}, {theMatch.Groups[2].Value}, 0";
			labelLink2 = $"D.{theMatch.Groups[3].Value}.{theMatch.Groups[2].Value}.0";
			return true;
		}

		//HERE BEGIN UNIQUE AUTHOR THINGIES

		theMatch = Regex.Match(reflink,
			@"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+)\. ([IVXLCM]+)(,|\.)? ([0-9]+).?$"); //Paul. 1,23. IV,56.
		if (theMatch.Success)
		{
			// ParseRoman receives the book text as a char array. Its result, not the cited
			// numeral, is written into both target and label.
			var fromBook = AmanuensisReflinks.ParseRoman(theMatch.Groups[2].Value.ToCharArray());
			var toBook = AmanuensisReflinks.ParseRoman(theMatch.Groups[5].Value.ToCharArray());
			targetLink1 =
				$"{theMatch.Groups[1].Value}. {fromBook}, {theMatch.Groups[4].Value}";
			labelLink1 =
				$"{theMatch.Groups[1].Value}.{fromBook}.{theMatch.Groups[4].Value}";
			targetLink2 =
				$"{theMatch.Groups[1].Value}. {toBook}, {theMatch.Groups[7].Value}";
			labelLink2 =
				$"{theMatch.Groups[1].Value}.{toBook}.{theMatch.Groups[7].Value}";
			return true;
		}

		// This has the same shape as the previous pattern but only for 'Ulp', and both outputs
		// gain the 'Epit.' prefix. The second link of 'Ulp. 1, 23. IV, 56.' starts 'Epit. Ulp. '
		// followed by ParseRoman's result for IV.
		theMatch = Regex.Match(reflink,
			@"^(Ulp)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+)\. ([IVXLCM]+)(,|\.)? ([0-9]+).?$"); //Ulp. 1,23. IV,56.
		if (theMatch.Success)
		{
			var fromBook = AmanuensisReflinks.ParseRoman(theMatch.Groups[2].Value.ToCharArray());
			var toBook = AmanuensisReflinks.ParseRoman(theMatch.Groups[5].Value.ToCharArray());
			targetLink1 =
				$"Epit. {theMatch.Groups[1].Value}. {fromBook}, {theMatch.Groups[4].Value}";
			labelLink1 =
				$"Epit.{theMatch.Groups[1].Value}.{fromBook}.{theMatch.Groups[4].Value}";
			targetLink2 =
				$"Epit. {theMatch.Groups[1].Value}. {toBook}, {theMatch.Groups[7].Value}";
			labelLink2 =
				$"Epit.{theMatch.Groups[1].Value}.{toBook}.{theMatch.Groups[7].Value}";
			return true;
		}

		// An optional space and one lowercase letter after the second number are appended to that
		// number, in the second link only.
		theMatch = Regex.Match(reflink,
			@"^(Gai|Coll|Paul)\.? ([0-9IVXLCM]+)(,|\.)? ([0-9]+)\. ([IVXLCM]+)(,|\.)? ([0-9]+) ?([a-z]).?$"); //Paul. 1,23. IV,56b.
		if (theMatch.Success)
		{
			var fromBook = AmanuensisReflinks.ParseRoman(theMatch.Groups[2].Value.ToCharArray());
			var toBook = AmanuensisReflinks.ParseRoman(theMatch.Groups[5].Value.ToCharArray());
			targetLink1 =
				$"{theMatch.Groups[1].Value}. {fromBook}, {theMatch.Groups[4].Value}";
			labelLink1 =
				$"{theMatch.Groups[1].Value}.{fromBook}.{theMatch.Groups[4].Value}";
			targetLink2 =
				$"{theMatch.Groups[1].Value}. {toBook}, {theMatch.Groups[7].Value}{theMatch.Groups[8].Value}";
			labelLink2 =
				$"{theMatch.Groups[1].Value}.{toBook}.{theMatch.Groups[7].Value}{theMatch.Groups[8].Value}";
			return true;
		}

		// Two numbers inside one book. The previous patterns cannot take this text, because their
		// second book must be a Roman numeral, not digits.
		theMatch = Regex.Match(reflink,
			@"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([0-9]+).?$"); //Paul. IV,56.7.
		if (theMatch.Success)
		{
			var book = AmanuensisReflinks.ParseRoman(theMatch.Groups[2].Value.ToCharArray());
			// Example: 'Paul. IV, 56. 7.' gives links to 56 and to 7 in the same converted book.
			targetLink1 = $"{theMatch.Groups[1].Value}. {book}, {theMatch.Groups[4].Value}";
			labelLink1 = $"{theMatch.Groups[1].Value}.{book}.{theMatch.Groups[4].Value}";
			targetLink2 = $"{theMatch.Groups[1].Value}. {book}, {theMatch.Groups[5].Value}";
			labelLink2 = $"{theMatch.Groups[1].Value}.{book}.{theMatch.Groups[5].Value}";
			return true;
		}

		// The Ulp variant of the previous pattern, with the 'Epit.' prefix.
		theMatch = Regex.Match(reflink,
			@"^(Ulp)\.? ([IVXLCM]+)(,|\.)? ([0-9]+)\. ([0-9]+).?$"); //Ulp. IV,56.7.
		if (theMatch.Success)
		{
			var book = AmanuensisReflinks.ParseRoman(theMatch.Groups[2].Value.ToCharArray());
			targetLink1 = $"Epit. {theMatch.Groups[1].Value}. {book}, {theMatch.Groups[4].Value}";
			labelLink1 = $"Epit.{theMatch.Groups[1].Value}.{book}.{theMatch.Groups[4].Value}";
			targetLink2 = $"Epit. {theMatch.Groups[1].Value}. {book}, {theMatch.Groups[5].Value}";
			labelLink2 = $"Epit.{theMatch.Groups[1].Value}.{book}.{theMatch.Groups[5].Value}";
			return true;
		}

		// The letter after the first number joins that number. 'Paul. IV, 56b, 7.' gives a first
		// link ending '56b' and a second ending '7'.
		theMatch = Regex.Match(reflink,
			@"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+) ?([a-z])(,|\.)? ([0-9]+).?$"); //Paul. IV,56b. 7.
		if (theMatch.Success)
		{
			var book = AmanuensisReflinks.ParseRoman(theMatch.Groups[2].Value.ToCharArray());
			targetLink1 = $"{theMatch.Groups[1].Value}. {book}, {theMatch.Groups[4].Value}{theMatch.Groups[5].Value}";
			labelLink1 = $"{theMatch.Groups[1].Value}.{book}.{theMatch.Groups[4].Value}{theMatch.Groups[5].Value}";
			targetLink2 = $"{theMatch.Groups[1].Value}. {book}, {theMatch.Groups[7].Value}";
			labelLink2 = $"{theMatch.Groups[1].Value}.{book}.{theMatch.Groups[7].Value}";
			return true;
		}

		// The item number stays the same and only the paragraph varies. 'Paul. IV, 56 § 4. 7.'
		// gives links ending '56, 4' and '56, 6' in target form, with labels ending '.56.4' and
		// '.56.7'.
		theMatch = Regex.Match(reflink,
			@"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+) § ([0-9]+)\. ([0-9]+).?$"); //Paul. IV,56 § 4.7.
		if (theMatch.Success)
		{
			var book = AmanuensisReflinks.ParseRoman(theMatch.Groups[2].Value.ToCharArray());
			targetLink1 = $"{theMatch.Groups[1].Value}. {book}, {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}";
			labelLink1 = $"{theMatch.Groups[1].Value}.{book}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}";
			targetLink2 = $"{theMatch.Groups[1].Value}. {book}, {theMatch.Groups[4].Value}, {theMatch.Groups[6].Value}";
			labelLink2 = $"{theMatch.Groups[1].Value}.{book}.{theMatch.Groups[4].Value}.{theMatch.Groups[6].Value}";
			return true;
		}

		//HERE BEGIN HANDLING OF TITLE LINKS

		theMatch = Regex.Match(reflink,
			@"^tit\. (C|D|I)\. ([0-9]+), ([0-9]+)\. (C|D|I)\. ([0-9]+), ([0-9]+).?$"); //tit. C. 1, 2. C. 3, 4.
		if (theMatch.Success)
		{
			// Both links get 0 for lex and for paragraph. 'tit. C. 1, 2. C. 3, 4.' gives 'C. 1, 2,
			// 0, 0' and 'C. 3, 4, 0, 0'.
			targetLink1 = $"{theMatch.Groups[1].Value}. {theMatch.Groups[2].Value}, {theMatch.Groups[3].Value}, 0, 0";
			labelLink1 = $"{theMatch.Groups[1].Value}.{theMatch.Groups[2].Value}.{theMatch.Groups[3].Value}.0.0";
			targetLink2 = $"{theMatch.Groups[4].Value}. {theMatch.Groups[5].Value}, {theMatch.Groups[6].Value}, 0, 0";
			labelLink2 = $"{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.0.0";
			return true;
		}

		// The separators after Gai and Aug may be a comma, a dot or nothing, but the outputs
		// always use the fixed dotted prefix.
		theMatch = Regex.Match(reflink, @"^Gai(,|\.)? Aug(,|\.)? ([0-9]+)\. ([0-9]+).?$"); //Gai. Aug. 2,3.
		if (theMatch.Success)
		{
			// Example: 'Gai. Aug. 2. 3.' gives 'Gai. Aug. 2' and 'Gai. Aug. 3'. The target keeps a
			// space after each abbreviation, and the label ('Gai.Aug.2') drops it.
			targetLink1 = "Gai. Aug. " + theMatch.Groups[3].Value;
			labelLink1 = "Gai.Aug." + theMatch.Groups[3].Value;
			targetLink2 = "Gai. Aug. " + theMatch.Groups[4].Value;
			labelLink2 = "Gai.Aug." + theMatch.Groups[4].Value;
			return true;
		}

		// The same scheme as the Gai. Aug. branch, with the fixed prefix 'Vat. fr.' and a single
		// number on each side.
		theMatch = Regex.Match(reflink, @"^Vat(,|\.)? fr(,|\.)? ([0-9]+)\. ([0-9]+).?$"); //Vat. fr. 2,3.
		if (theMatch.Success)
		{
			targetLink1 = "Vat. fr. " + theMatch.Groups[3].Value;
			labelLink1 = "Vat.fr." + theMatch.Groups[3].Value;
			targetLink2 = "Vat. fr. " + theMatch.Groups[4].Value;
			labelLink2 = "Vat.fr." + theMatch.Groups[4].Value;
			return true;
		}

		// The dot after the third number separates this form from the '§ 2. 3' form above, where
		// that number is a second paragraph of the same lex. Here it is a new lex.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+) § ([0-9]+)\. ([0-9]+)\. (C|D|I)\. ([0-9]+), ([0-9]+).?$"); //l. 1 § 2. 3. C. 4, 5
		if (theMatch.Success)
		{
			// Example: 'l. 1 § 2. 3. C. 4, 5' gives 'C. 4, 5, 1, 2' and 'C. 4, 5, 3, 0'.
			targetLink1 = $"{theMatch.Groups[4].Value}. {theMatch.Groups[5].Value}, {theMatch.Groups[6].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[2].Value}";
			labelLink1 = $"{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[2].Value}";
			targetLink2 = $"{theMatch.Groups[4].Value}. {theMatch.Groups[5].Value}, {theMatch.Groups[6].Value}, {theMatch.Groups[3].Value}, 0";
			labelLink2 = $"{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[3].Value}.0";
			return true;
		}

		// There is no lex number, so the links have four parts and end with the paragraph.
		theMatch = Regex.Match(reflink, @"^§ ([0-9]+)\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$");
		if (theMatch.Success) //§ 3. 4 C. 5, 6
		{
			// Example: '§ 3. 4 C. 5, 6' gives 'C. 5, 6, 3' and 'C. 5, 6, 4'.
			targetLink1 = $"{theMatch.Groups[3].Value}. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[1].Value}";
			labelLink1 = $"{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[1].Value}";
			targetLink2 = $"{theMatch.Groups[3].Value}. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[2].Value}";
			labelLink2 = $"{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[2].Value}";
			return true;
		}

		// The character between the two paragraph numbers is an unescaped dot, so any single
		// character is accepted there.
		theMatch = Regex.Match(reflink, @"^Iul\. ep\. nov\. c\. ([0-9]+) § ([0-9]+). ([0-9]+).?$");
		if (theMatch.Success) //Iul. ep. nov. c. 4 § 5. 6
		{
			// The 'c.' and '§' markers are dropped. The chapter (group 1) is shared, and the
			// paragraphs come from groups 2 and 3.
			targetLink1 = "Iul. ep. nov. " + theMatch.Groups[1].Value + ", " + theMatch.Groups[2].Value;
			labelLink1 = "Iul.ep.nov." + theMatch.Groups[1].Value + "." + theMatch.Groups[2].Value;
			targetLink2 = "Iul. ep. nov. " + theMatch.Groups[1].Value + ", " + theMatch.Groups[3].Value;
			labelLink2 = "Iul.ep.nov." + theMatch.Groups[1].Value + "." + theMatch.Groups[3].Value;
			return true;
		}

		// Two chapters, each with its own paragraph.
		theMatch =
			Regex.Match(reflink,
				@"^Iul\. ep\. nov\. c\. ([0-9]+) § ([0-9]+). c\. ([0-9]+) § ([0-9]+).?$"); //Iul. ep. nov. c. 4 § 5. c. 6 § 7
		if (theMatch.Success)
		{
			// Example: 'Iul. ep. nov. c. 4 § 5. c. 6 § 7' gives 'Iul. ep. nov. 4, 5' and 'Iul. ep.
			// nov. 6, 7'.
			targetLink1 = "Iul. ep. nov. " + theMatch.Groups[1].Value + ", " + theMatch.Groups[2].Value;
			labelLink1 = "Iul.ep.nov." + theMatch.Groups[1].Value + "." + theMatch.Groups[2].Value;
			targetLink2 = "Iul. ep. nov. " + theMatch.Groups[3].Value + ", " + theMatch.Groups[4].Value;
			labelLink2 = "Iul.ep.nov." + theMatch.Groups[3].Value + "." + theMatch.Groups[4].Value;
			return true;
		}

		theMatch =
			Regex.Match(reflink,
				@"^Nov\. (Maiorian|Maior)\. tit\. ([0-9]+) l\. ([0-9]+) § ([0-9]+)\. ([0-9]+)?$"); //Nov. Maior. tit. 4 l. 5 § 6. 7
		if (theMatch.Success)
		{
			// Both spellings in group 1 lead to the prefix 'Nov. Maior.'. Each link is built from
			// the title number in group 2 and one paragraph, group 4 or group 5.
			targetLink1 = "Nov. Maior. " + theMatch.Groups[2].Value + ", " + theMatch.Groups[4].Value;
			labelLink1 = "Nov.Maior." + theMatch.Groups[2].Value + "." + theMatch.Groups[4].Value;
			targetLink2 = "Nov. Maior. " + theMatch.Groups[2].Value + ", " + theMatch.Groups[5].Value;
			labelLink2 = "Nov.Maior." + theMatch.Groups[2].Value + "." + theMatch.Groups[5].Value;
			return true;
		}

		theMatch =
			Regex.Match(reflink,
				@"^Nov\. (Maiorian|Maior)\. tit\. ([0-9]+) l\. ([0-9]+) pr\. § ([0-9]+)?$"); //Nov. Maior. tit. 4 l. 5 pr. § 6
		if (theMatch.Success)
		{
			// pr. becomes paragraph 0 in the first link, and the § number from group 4 goes into
			// the second.
			targetLink1 = "Nov. Maior. " + theMatch.Groups[2].Value + ", 0";
			labelLink1 = "Nov.Maior." + theMatch.Groups[2].Value + ".0";
			targetLink2 = "Nov. Maior. " + theMatch.Groups[2].Value + ", " + theMatch.Groups[4].Value;
			labelLink2 = "Nov.Maior." + theMatch.Groups[2].Value + "." + theMatch.Groups[4].Value;
			return true;
		}

		//FROM HERE INTERVAL CASES

		theMatch = Regex.Match(reflink,
			@"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+) ?[-|–|—] ?([0-9]+).?$"); //Paul. IV,56 - 59.
		if (theMatch.Success)
		{
			// Example: 'Paul. IV, 56 - 59.' links 56 and 59 in the same converted book.
			var book = AmanuensisReflinks.ParseRoman(theMatch.Groups[2].Value.ToCharArray());
			targetLink1 =
				$"{theMatch.Groups[1].Value}. {book}, {theMatch.Groups[4].Value}";
			labelLink1 =
				$"{theMatch.Groups[1].Value}.{book}.{theMatch.Groups[4].Value}";
			targetLink2 =
				$"{theMatch.Groups[1].Value}. {book}, {theMatch.Groups[5].Value}";
			labelLink2 =
				$"{theMatch.Groups[1].Value}.{book}.{theMatch.Groups[5].Value}";
			intervalChar = '—';
			return true;
		}

		// The Ulp range, with the 'Epit.' prefix on both outputs.
		theMatch = Regex.Match(reflink,
			@"^(Ulp)\.? ([IVXLCM]+)(,|\.)? ([0-9]+) ?[-|–|—] ?([0-9]+).?$"); //Ulp. IV,56 - 59.
		if (theMatch.Success)
		{
			var book = AmanuensisReflinks.ParseRoman(theMatch.Groups[2].Value.ToCharArray());
			targetLink1 =
				$"Epit. {theMatch.Groups[1].Value}. {book}, {theMatch.Groups[4].Value}";
			labelLink1 =
				$"Epit.{theMatch.Groups[1].Value}.{book}.{theMatch.Groups[4].Value}";
			targetLink2 =
				$"Epit. {theMatch.Groups[1].Value}. {book}, {theMatch.Groups[5].Value}";
			labelLink2 =
				$"Epit.{theMatch.Groups[1].Value}.{book}.{theMatch.Groups[5].Value}";
			intervalChar = '—';
			return true;
		}

		// A range over the paragraphs of one lex.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+) § ([0-9]+) ?[-|–|—] ?([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$"); //l. 1 § 2 - 3  C. 4, 5
		if (theMatch.Success)
		{
			// Example: 'l. 1 § 2 - 3 C. 4, 5' gives 'C. 4, 5, 1, 2' and 'C. 4, 5, 1, 3'.
			targetLink1 =
				$"{theMatch.Groups[4].Value}. {theMatch.Groups[5].Value}, {theMatch.Groups[6].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[2].Value}";
			labelLink1 =
				$"{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[2].Value}";
			targetLink2 =
				$"{theMatch.Groups[4].Value}. {theMatch.Groups[5].Value}, {theMatch.Groups[6].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[3].Value}";
			labelLink2 =
				$"{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[3].Value}";
			intervalChar = '—';
			return true;
		}

		// A range of leges. 'l. 1—2 C. 3, 4' gives 'C. 3, 4, 1, 0' and 'C. 3, 4, 2, 0'.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+) ?[-|–|—] ?([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$"); //l. 1—2  C. 3, 4
		if (theMatch.Success)
		{
			targetLink1 = $"{theMatch.Groups[3].Value}. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"{theMatch.Groups[3].Value}. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[2].Value}, 0";
			labelLink2 = $"{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[2].Value}.0";
			intervalChar = '—';
			return true;
		}

		// A Theodosian range of leges. Both links end in 0 and carry the 'CTh.' prefix.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+) ?[-|–|—] ?([0-9]+) C\. Th\. ([0-9]+), ([0-9]+).?$"); //l. 1 - 2 C. Th. 3, 4
		if (theMatch.Success)
		{
			targetLink1 = $"CTh. {theMatch.Groups[3].Value}, {theMatch.Groups[4].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"CTh.{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"CTh. {theMatch.Groups[3].Value}, {theMatch.Groups[4].Value}, {theMatch.Groups[2].Value}, 0";
			labelLink2 = $"CTh.{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[2].Value}.0";
			intervalChar = '—';
			return true;
		}

		// A paragraph range without a lex. Each paragraph number is written in the lex slot and
		// followed by 0, so '§ 1 - 2 C. 3, 4' gives 'C. 3, 4, 1, 0' and 'C. 3, 4, 2, 0'.
		theMatch = Regex.Match(reflink,
			@"^§ ([0-9]+) ?[-|–|—] ?([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+).?$"); //§ 1 - 2 C. 3, 4
		if (theMatch.Success)
		{
			targetLink1 = $"{theMatch.Groups[3].Value}. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"{theMatch.Groups[3].Value}. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[2].Value}, 0";
			labelLink2 = $"{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[2].Value}.0";
			intervalChar = '—';
			return true;
		}

		// A range of titles within one book, with an escaped final dot, so only a literal dot may
		// follow. 'tit. C. 1, 2—3' gives 'C. 1, 2, 0' and 'C. 1, 3, 0'.
		theMatch = Regex.Match(reflink, @"^tit\. (C|D|I)\. ([0-9]+), ([0-9]+) ?[-|–|—] ?([0-9]+)\.?$"); //tit. C. 1, 2—3
		if (theMatch.Success)
		{
			targetLink1 = $"{theMatch.Groups[1].Value}. {theMatch.Groups[2].Value}, {theMatch.Groups[3].Value}, 0";
			labelLink1 = $"{theMatch.Groups[1].Value}.{theMatch.Groups[2].Value}.{theMatch.Groups[3].Value}.0";
			targetLink2 = $"{theMatch.Groups[1].Value}. {theMatch.Groups[2].Value}, {theMatch.Groups[4].Value}, 0";
			labelLink2 = $"{theMatch.Groups[1].Value}.{theMatch.Groups[2].Value}.{theMatch.Groups[4].Value}.0";
			intervalChar = '—';
			return true;
		}

		// A range of fragments. 'Vat. fr. 222—333' gives 'Vat. fr. 222' and 'Vat. fr. 333'.
		theMatch = Regex.Match(reflink, @"^Vat(,|\.)? fr(,|\.)? ([0-9]+) ?[-|–|—] ?([0-9]+).?$"); //Vat. fr. 222—333
		if (theMatch.Success)
		{
			targetLink1 = "Vat. fr. " + theMatch.Groups[3].Value;
			labelLink1 = "Vat.fr." + theMatch.Groups[3].Value;
			targetLink2 = "Vat. fr. " + theMatch.Groups[4].Value;
			labelLink2 = "Vat.fr." + theMatch.Groups[4].Value;
			intervalChar = '—';
			return true;
		}

		// This pattern has no dash, so intervalChar stays ';'. 'Nov. 1 c. 2, 3.' names two
		// chapters of novel 1.
		theMatch = Regex.Match(reflink, @"^Nov\. ([0-9]+) c\. ([0-9]+), ([0-9]+)\.?$"); //Nov. 1 c. 2, 3.
		if (theMatch.Success)
		{
			var fromCaput = AmanuensisReflinks.ParseArabic(theMatch.Groups[2].Value.ToCharArray());
			// Targets use the 'CAPUT' form built from ParseArabic's result. Labels use the chapter
			// digits as written, for example 'Nov.Iust.1.2'.
			targetLink1 = "Nov.Iust." + theMatch.Groups[1].Value + " CAPUT " + fromCaput;
			labelLink1 = "Nov.Iust." + theMatch.Groups[1].Value + "." + theMatch.Groups[2].Value;
			var toCaput = AmanuensisReflinks.ParseArabic(theMatch.Groups[3].Value.ToCharArray());
			targetLink2 = "Nov.Iust." + theMatch.Groups[1].Value + " CAPUT " + toCaput;
			labelLink2 = "Nov.Iust." + theMatch.Groups[1].Value + "." + theMatch.Groups[3].Value;
			return true;
		}

		// A paragraph range inside one numbered item of a converted book. Example: 'Paul. IV, 56 §
		// 7 - 8' gives targets ending '56, 7' and '56, 8'.
		theMatch = Regex.Match(reflink,
			@"^(Gai|Coll|Paul)\.? ([IVXLCM]+)(,|\.)? ([0-9]+) § ([0-9]+) ?[-|–|—] ?([0-9]+).?$"); //Paul. IV,56 § 7 - 8
		if (theMatch.Success)
		{
			var book = AmanuensisReflinks.ParseRoman(theMatch.Groups[2].Value.ToCharArray());
			targetLink1 = $"{theMatch.Groups[1].Value}. {book}, {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}";
			labelLink1 = $"{theMatch.Groups[1].Value}.{book}.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}";
			targetLink2 =
				$"{theMatch.Groups[1].Value}. {book}, {theMatch.Groups[4].Value}, {theMatch.Groups[6].Value}";
			labelLink2 =
				$"{theMatch.Groups[1].Value}.{book}.{theMatch.Groups[4].Value}.{theMatch.Groups[6].Value}";
			intervalChar = '—';
			return true;
		}

		// An optional space and a letter after the paragraph are joined to it. 'l. 1 pr. § 2b C.
		// 3, 4.' gives 'C. 3, 4, 1, 0' and 'C. 3, 4, 1, 2b'.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+) pr\. § ([0-9]+) ?([a-z]) (C|D|I)\. ([0-9]+), ([0-9]+)\.?$"); // l. 1 pr. § 2b C. 3, 4.
		if (theMatch.Success)
		{
			targetLink1 = $"{theMatch.Groups[4].Value}. {theMatch.Groups[5].Value}, {theMatch.Groups[6].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"{theMatch.Groups[4].Value}. {theMatch.Groups[5].Value}, {theMatch.Groups[6].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[2].Value}{theMatch.Groups[3].Value}";
			labelLink2 = $"{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[2].Value}{theMatch.Groups[3].Value}";
			return true;
		}

		// Here the letter sits on the first paragraph. 'l. 1 § 2a. 3 C. 4, 5.' gives 'C. 4, 5, 1,
		// 2a' and 'C. 4, 5, 1, 3'.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+) § ([0-9]+) ?([a-z])\. ([0-9]+) (C|D|I)\. ([0-9]+), ([0-9]+)\.?$"); //l. 1 § 2a. 3 C. 4, 5.
		if (theMatch.Success)
		{
			targetLink1 = $"{theMatch.Groups[5].Value}. {theMatch.Groups[6].Value}, {theMatch.Groups[7].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[2].Value}{theMatch.Groups[3].Value}";
			labelLink1 = $"{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[7].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[2].Value}{theMatch.Groups[3].Value}";
			targetLink2 = $"{theMatch.Groups[5].Value}. {theMatch.Groups[6].Value}, {theMatch.Groups[7].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[4].Value}";
			labelLink2 = $"{theMatch.Groups[5].Value}.{theMatch.Groups[6].Value}.{theMatch.Groups[7].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[4].Value}";
			return true;
		}

		// Two Ulp books, with a number only after the second. The first link points to item 0 of
		// the first converted book; the second points to group 4 in the second book.
		theMatch = Regex.Match(reflink,
			@"^(Ulp)\.? ([0-9IVXLCM]+)\. ([0-9IVXLCM]+), ([0-9]+)\.?$"); //Ulp. 1. 2, 3.
		if (theMatch.Success)
		{
			var fromBook = AmanuensisReflinks.ParseRoman(theMatch.Groups[2].Value.ToCharArray());
			var toBook = AmanuensisReflinks.ParseRoman(theMatch.Groups[3].Value.ToCharArray());
			// Example: 'Ulp. 1. 2, 3.' gives 'Epit. Ulp. ' plus ParseRoman's result for 1 followed
			// by ', 0', then the result for 2 followed by ', 3'.
			targetLink1 = $"Epit. {theMatch.Groups[1].Value}. {fromBook}, 0";
			labelLink1 = $"Epit.{theMatch.Groups[1].Value}.{fromBook}.0";
			targetLink2 =
				$"Epit. {theMatch.Groups[1].Value}. {toBook}, {theMatch.Groups[4].Value}";
			labelLink2 =
				$"Epit.{theMatch.Groups[1].Value}.{toBook}.{theMatch.Groups[4].Value}";
			return true;
		}

		// 'Ulp. 1, § 2. 3.' links items 2 and 3 of the same converted book. The § sign does not
		// appear in either output.
		theMatch = Regex.Match(reflink,
			@"^(Ulp)\.? ([0-9IVXLCM]+)(\.|,) § ([0-9]+)\. ([0-9]+)\.?$"); //Ulp. 1, § 2. 3.
		if (theMatch.Success)
		{
			var book = AmanuensisReflinks.ParseRoman(theMatch.Groups[2].Value.ToCharArray());
			targetLink1 = $"Epit. {theMatch.Groups[1].Value}. {book}, {theMatch.Groups[4].Value}";
			labelLink1 = $"Epit.{theMatch.Groups[1].Value}.{book}.{theMatch.Groups[4].Value}";
			targetLink2 = $"Epit. {theMatch.Groups[1].Value}. {book}, {theMatch.Groups[5].Value}";
			labelLink2 = $"Epit.{theMatch.Groups[1].Value}.{book}.{theMatch.Groups[5].Value}";
			return true;
		}

		// These two patterns end with $ directly, so no trailing character is accepted. The
		// numbers are parsed with Convert.ToInt32, which throws OverflowException for a digit run
		// beyond Int32 range.
		theMatch = Regex.Match(reflink,
			@"^Nov\. (Val|Valent)\. III\., tit\. ([0-9]+) l\. ([0-9]+) pr\. § ([0-9]+)$"); //Nov. Val. III., tit. 1 l. 2 pr. § 3
		if (theMatch.Success)
		{
			var tit_Val = System.Convert.ToInt32(theMatch.Groups[2].Value);
			var lex_Val = System.Convert.ToInt32(theMatch.Groups[3].Value);
			// pr. is passed as paragraph 0, the same value the other branches write for pr.
			var fro_Val = 0;
			var to_Val = System.Convert.ToInt32(theMatch.Groups[4].Value);
			// NovValFormat writes the target and label of each link. The method succeeds only if
			// both calls return true, and the out values are whatever NovValFormat assigned.
			var v1 = NovValFormat(tit_Val, lex_Val, fro_Val, out targetLink1, out labelLink1);
			var v2 = NovValFormat(tit_Val, lex_Val, to_Val, out targetLink2, out labelLink2);
			return v1 && v2;
		}

		// One lex with two paragraphs. Title, lex and both paragraphs are converted to integers
		// before formatting.
		theMatch = Regex.Match(reflink,
			@"^Nov\. (Val|Valent)\. III\., tit\. ([0-9]+) l\. ([0-9]+) § ([0-9]+)\. ([0-9]+)$"); //Nov. Val. III., tit. 1 l. 2 § 3. 4
		if (theMatch.Success)
		{
			var tit_Val = System.Convert.ToInt32(theMatch.Groups[2].Value);
			var lex_Val = System.Convert.ToInt32(theMatch.Groups[3].Value);
			var fro_Val = System.Convert.ToInt32(theMatch.Groups[4].Value);
			var to_Val = System.Convert.ToInt32(theMatch.Groups[5].Value);
			var v1 = NovValFormat(tit_Val, lex_Val, fro_Val, out targetLink1, out labelLink1);
			var v2 = NovValFormat(tit_Val, lex_Val, to_Val, out targetLink2, out labelLink2);
			return v1 && v2;
		}
		
		// Both spellings map to the prefix 'Nov. Marc.'. The title from group 2 is paired with
		// paragraph group 4, then with paragraph group 5.
		theMatch = Regex.Match(reflink,
			@"^Nov\. (Marcian|Marc)\. tit\. ([0-9]+) l\. ([0-9]+) § ([0-9]+)\. ([0-9]+)?$"); //Nov. Marcian. tit. 4 l. 5 § 6. 7
		if (theMatch.Success)
		{
			targetLink1 = "Nov. Marc. " + theMatch.Groups[2].Value + ", " + theMatch.Groups[4].Value;
			labelLink1 = "Nov.Marc." + theMatch.Groups[2].Value + "." + theMatch.Groups[4].Value;
			targetLink2 = "Nov. Marc. " + theMatch.Groups[2].Value + ", " + theMatch.Groups[5].Value;
			labelLink2 = "Nov.Marc." + theMatch.Groups[2].Value + "." + theMatch.Groups[5].Value;
			return true;
		}
		
		// A paragraph range in Digest books 30 to 32 without a title, giving three-part links. 'l.
		// 1 § 2 - 3 D. 31.' gives 'D. 31, 1, 2' and 'D. 31, 1, 3'.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+) § ([0-9]+) ?[-|–|—] ?([0-9]+) D\. (3[0-2]).?$"); //l. 1 § 2 - 3 D. 31.
		if (theMatch.Success)
		{
			targetLink1 = $"D. {theMatch.Groups[4].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[2].Value}";
			labelLink1 = $"D.{theMatch.Groups[4].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[2].Value}";
			targetLink2 = $"D. {theMatch.Groups[4].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[3].Value}";
			labelLink2 = $"D.{theMatch.Groups[4].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[3].Value}";
			intervalChar = '—';
			return true;
		}

		// Any book number is accepted after 'D.' here, because a title follows. 'l. 1 - 2 pr. D.
		// 2, 3.' gives 'D. 2, 3, 1, 0' and 'D. 2, 3, 2, 0'.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+) ?[-|–|—] ?([0-9]+) pr\. D\. ([0-9]+), ([0-9]+).?$"); //l. 1 - 2 pr. D. 2, 3.
		if (theMatch.Success)
		{
			targetLink1 = $"D. {theMatch.Groups[3].Value}, {theMatch.Groups[4].Value}, {theMatch.Groups[1].Value}, 0";
			labelLink1 = $"D.{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[1].Value}.0";
			targetLink2 = $"D. {theMatch.Groups[3].Value}, {theMatch.Groups[4].Value}, {theMatch.Groups[2].Value}, 0";
			labelLink2 = $"D.{theMatch.Groups[3].Value}.{theMatch.Groups[4].Value}.{theMatch.Groups[2].Value}.0";
			intervalChar = '—';
			return true;
		}

		// A Theodosian paragraph range within one lex. 'l. 1 § 2 - 3 C. Th. 4, 5.' gives 'CTh. 4,
		// 5, 1, 2' and 'CTh. 4, 5, 1, 3'.
		theMatch = Regex.Match(reflink,
			@"^l\. ([0-9]+) § ([0-9]+) ?[-|–|—] ?([0-9]+) C\. Th\. ([0-9]+), ([0-9]+).?$"); //l. 1 § 2 - 3 C. Th. 4, 5.
		if (theMatch.Success)
		{
			targetLink1 = $"CTh. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[2].Value}";
			labelLink1 = $"CTh.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[2].Value}";
			targetLink2 = $"CTh. {theMatch.Groups[4].Value}, {theMatch.Groups[5].Value}, {theMatch.Groups[1].Value}, {theMatch.Groups[3].Value}";
			labelLink2 = $"CTh.{theMatch.Groups[4].Value}.{theMatch.Groups[5].Value}.{theMatch.Groups[1].Value}.{theMatch.Groups[3].Value}";
			intervalChar = '—';
			return true;
		}

		// The source letter is fixed to I, and there is no lex number, so links have three numbers
		// and pr. becomes 0. 'pr. § 1 I. 2, 3.' gives 'I. 2, 3, 0' and 'I. 2, 3, 1'.
		theMatch = Regex.Match(reflink, @"^pr\. § ([0-9]+) I\. ([0-9]+), ([0-9]+).?$"); //pr. § 1 I. 2, 3.
		if (theMatch.Success)
		{
			targetLink1 = $"I. {theMatch.Groups[2].Value}, {theMatch.Groups[3].Value}, 0";
			labelLink1 = $"I.{theMatch.Groups[2].Value}.{theMatch.Groups[3].Value}.0";
			targetLink2 = $"I. {theMatch.Groups[2].Value}, {theMatch.Groups[3].Value}, {theMatch.Groups[1].Value}";
			labelLink2 = $"I.{theMatch.Groups[2].Value}.{theMatch.Groups[3].Value}.{theMatch.Groups[1].Value}";
			return true;
		}

		// The same as the previous pattern, without the § sign between pr. and the number.
		theMatch = Regex.Match(reflink, @"^pr\. ([0-9]+) I\. ([0-9]+), ([0-9]+).?$"); //pr. 1 I. 2, 3.
		if (theMatch.Success)
		{
			targetLink1 = $"I. {theMatch.Groups[2].Value}, {theMatch.Groups[3].Value}, 0";
			labelLink1 = $"I.{theMatch.Groups[2].Value}.{theMatch.Groups[3].Value}.0";
			targetLink2 = $"I. {theMatch.Groups[2].Value}, {theMatch.Groups[3].Value}, {theMatch.Groups[1].Value}";
			labelLink2 = $"I.{theMatch.Groups[2].Value}.{theMatch.Groups[3].Value}.{theMatch.Groups[1].Value}";
			return true;
		}

		// No pattern matched, so all four outputs are null and intervalChar still holds ';'.
		targetLink1 = null;
		labelLink1 = null;
		targetLink2 = null;
		labelLink2 = null;
		return false;
	}
}
