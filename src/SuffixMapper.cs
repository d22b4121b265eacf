/*
 * Rewrites the last two characters of a string by testing them against a fixed, ordered series of
 * suffixes inside one static method, and returns the input untouched when nothing matches. Every
 * match key and every replacement comes from a StringDecoder.DecodeWithExpiry call made at the
 * moment of the test, so no table or cached state is kept between calls. The first test that
 * matches ends the search, which makes the order of the tests part of the behavior. Most tests
 * come in adjacent pairs in which the second test's replacement is the first test's match key, so
 * successive calls can step a suffix along a short chain.
 */
using UnityEngine;
/// <summary>
/// Has no fields or instance state and its only member is static, so it is used without creating an
/// instance, and separate calls share nothing but the decoder they call.
/// </summary>
public class SuffixMapper
{
	/// <summary>
	/// Returns a new string whose final two characters are replaced by a mapped pair, or value
	/// itself when it is shorter than two characters or its ending matches no test. A null value
	/// throws NullReferenceException at the first Length read, because nothing checks for null
	/// before it.
	/// </summary>
	public static string MapTrailingPair(string value)
	{
		// Length is read once and reused for every prefix cut below; .NET strings are immutable,
		// so this count stays valid for the whole method.
		int length=value.Length;
		// Strings of length 0 or 1 have no two-character ending, and Substring(length-2) would get
		// a negative start index and throw ArgumentOutOfRangeException, so they are returned as
		// they came in.
		if(value.Length<2)
		{
		
			// Returns the same reference that was passed in rather than building a new string.
			return value;
		}
		// Takes exactly the final two characters: for a five-character value, length-2 is 3, so
		// the characters at indices 3 and 4 are what every test below compares.
		string suffix=value.Substring(length-2);
		// Each test uses string ==, an ordinal, case-sensitive comparison, so a key differing only
		// in letter case does not match. The key is decoded anew on every test, so a value with no
		// mapped ending costs one decoder call per test all the way to the end.
		if(suffix==StringDecoder.DecodeWithExpiry("",60744))
		{
		
			// Keeps everything before the final two characters and appends the replacement: for a
			// five-character value, Substring(0,3) keeps indices 0 to 2, and the result is those
			// three characters followed by the decoded 59276 text.
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59276);
		}
		// Its replacement, the 60744 text, is the key tested just above, so provided the decoder
		// returns the same text for the same arguments, feeding this branch's result back in would
		// match the first test and give the 59276 text. Only one substitution happens per call, so
		// the chain advances one step each time.
		if(suffix==StringDecoder.DecodeWithExpiry("",59065))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60744);
		}
		// Starts the next pair with the same two-step shape: a 61626 ending becomes the 62353
		// text, and the test after it turns a 61808 ending into the 61626 text.
		if(suffix==StringDecoder.DecodeWithExpiry("",61626))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",62353);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61808))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61626);
		}
		// Same pattern with other arguments: a 63310 ending, tested next, maps to the 58760 text,
		// which on a later call this test maps on to the 58719 text.
		if(suffix==StringDecoder.DecodeWithExpiry("",58760))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58719);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",63310))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58760);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61840))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61214);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57797))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61840);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57644))
		{
		
			// The replacement is decoded only after its test has matched, so a successful call
			// makes exactly one decoder call beyond the tests it has already run.
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59847);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57665))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57644);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",60396))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",63150);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61657))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60396);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",63533))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59567);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58710))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",63533);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",60170))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58735);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57814))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60170);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57413))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60803);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57681))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57413);
		}
		// Unlike the chains around it, this pair maps the 59873 text and the 63714 text onto each
		// other, so applying the method twice to a value ending in either restores the original
		// ending, as long as the decoder is consistent between calls.
		if(suffix==StringDecoder.DecodeWithExpiry("",59873))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",63714);
		}
		// The reverse half of the swap above; a suffix equal to the 59873 key never gets here,
		// because the earlier test has already returned.
		if(suffix==StringDecoder.DecodeWithExpiry("",63714))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59873);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58790))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",62155);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",62877))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58790);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57675))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60411);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58272))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57675);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58233))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60272);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58960))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58233);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",60532))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60691);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58054))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60532);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61665))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",62281);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57389))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61665);
		}
		// A value already ending in the 61960 text is turned into the 57929 text here, while the
		// next test produces the 61960 text from a 63073 ending, so a 63073 ending needs two calls
		// to reach the 57929 text.
		if(suffix==StringDecoder.DecodeWithExpiry("",61960))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57929);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",63073))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61960);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57800))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60614);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61505))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57800);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",62089))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57946);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58962))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",62089);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",60622))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59228);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",60832))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60622);
		}
		// Another chain, from the 62407 key to the 58697 text to the 59318 text across two calls;
		// within a single call only the first matching test fires, so both steps are never applied
		// at once.
		if(suffix==StringDecoder.DecodeWithExpiry("",58697))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59318);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",62407))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58697);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",59947))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60558);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",59151))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59947);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",59343))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59819);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",62817))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59343);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61301))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",62061);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",60552))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61301);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",60726))
		{
		
			// The prefix is kept exactly as it was, including letter case and any whitespace,
			// because only the final two characters are ever examined or replaced.
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",63266);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58237))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60726);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58897))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60673);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",63350))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58897);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61206))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61293);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",63582))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61206);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",62058))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",62795);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61819))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",62058);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58771))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60930);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",62374))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58771);
		}
		// The cost of reaching a test grows with its position: a suffix matched here has already
		// triggered one decoder call for every test above it.
		if(suffix==StringDecoder.DecodeWithExpiry("",57355))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57487);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",60005))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57355);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57453))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59955);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61294))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57453);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",59945))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57997);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",59474))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59945);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",59531))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",63739);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",59903))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59531);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57386))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60405);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",62306))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57386);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58557))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59189);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61160))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58557);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61577))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57986);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57972))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61577);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58105))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",62879);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61271))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58105);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58099))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59170);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",63651))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58099);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58928))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58320);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61311))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58928);
		}
		// Inserting a new test above an existing one can change the result for any suffix that
		// equals both keys, since whichever test comes first returns and the later one is never
		// evaluated.
		if(suffix==StringDecoder.DecodeWithExpiry("",57942))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59336);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",62722))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57942);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",63641))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60645);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58137))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",63641);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",63703))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",62913);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61049))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",63703);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57488))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",62069);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",59925))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57488);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61975))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58110);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",63665))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61975);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",59298))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58767);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",59345))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59298);
		}
		// A 57648 ending, tested next, becomes the 60306 text; a value ending in the 60306 text is
		// mapped here on to the 58520 text, again one step per call.
		if(suffix==StringDecoder.DecodeWithExpiry("",60306))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58520);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57648))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60306);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",62219))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61122);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61061))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",62219);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",63137))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",63081);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",60932))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",63137);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61701))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59674);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58692))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61701);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61463))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58860);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",63619))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61463);
		}
		// Follows the usual pair shape: the 60703 key on the next test yields the 57620 text,
		// which this test carries on to the 58023 text.
		if(suffix==StringDecoder.DecodeWithExpiry("",57620))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58023);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",60703))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57620);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58085))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60624);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",62369))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58085);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",63300))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57943);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",62775))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",63300);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58777))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58240);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",60836))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58777);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58421))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58225);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",59262))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58421);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57811))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57437);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58513))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57811);
		}
		// This pair departs from the chain shape: a 62517 ending maps to the 61454 text, while the
		// next test's replacement argument, 58310, is not the 62517 key, so neither result feeds
		// the other, and no test in the method uses 58383 as a replacement argument.
		if(suffix==StringDecoder.DecodeWithExpiry("",62517))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61454);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58383))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58310);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",59869))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",62595);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",60957))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59869);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",63551))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60163);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57972))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",63551);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",60439))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61713);
		}
		// A 60492 ending becomes the 60439 text, which the test just above maps to the 61713 text
		// on a following call.
		if(suffix==StringDecoder.DecodeWithExpiry("",60492))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60439);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61770))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",62387);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",60002))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61770);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57591))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57509);
		}
		// Its replacement, the 57591 text, is the key of the test just above, which maps it on to
		// the 57509 text.
		if(suffix==StringDecoder.DecodeWithExpiry("",58171))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",57591);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58622))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",62635);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",62810))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58622);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61818))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58822);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58516))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61818);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",58103))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",60214);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",57591))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58103);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",59165))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",63158);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",62248))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59165);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61148))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59472);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61141))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",61148);
		}
		// Last pair: a 61333 ending becomes the 58509 text, and a 58509 ending becomes the 59676
		// text; any ending still unmatched falls through to the final return.
		if(suffix==StringDecoder.DecodeWithExpiry("",58509))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",59676);
		}
		if(suffix==StringDecoder.DecodeWithExpiry("",61333))
		{
		
			return value.Substring(0,length-2)+StringDecoder.DecodeWithExpiry("",58509);
		}
		// Reached only when no test matched; the input comes back unchanged, so from the result
		// alone a caller cannot tell whether the value was too short or simply had an unmapped
		// ending.
		return value;
	}
}
