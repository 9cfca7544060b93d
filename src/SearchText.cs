/*
 * Live search over the keyword list: Start loads Keywords, or Keywords2 in Lite mode, and flattens
 * every '$'-separated entry into texts, with each line's first entry in Names. ReceiveInputingText
 * clears the result grid and stores the field's text; Update, at most every 0.8 seconds and only
 * when that text changed, scores entries with Compare, keeps the best in GetIndex and MakeList,
 * orders them by length in MakeListB and adds one labelled item per result.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO.Compression;
using System.Linq;
using System.Text;

public class SearchText : MonoBehaviour {

	public string[] texts;
	public static string inputingText;
	string inputingTextTemp;
	float timeToDo;
	/// <summary>
	/// Buckets by score: gotIndex[n] holds up to 100 entry indexes that scored n.
	/// </summary>
	int[][] gotIndex;
	string listText;
	int maxLengthOfList;

	TextAsset KeyWordsfile;
	public static InputField IFText;
	public static UIInput uiInputText;

	int KeywordCount;
	public string[] Names;

	public GameObject SearchBoxL;
	public GameObject SearchBoxR;
	public GameObject root;
	public GameObject item;
	string LabelName;
	StringBuilder etb;
	string ExtraTemp;
	StringBuilder etb2;

	void Start () {
		IFText = gameObject.GetComponent<InputField> ();
		uiInputText = gameObject.GetComponent<UIInput> ();
		inputingText = string.Empty;
		inputingTextTemp = inputingText;

		if (!TouchControl.oneThis.Lite) {
			KeyWordsfile = (TextAsset)Resources.Load ("Keywords");
		}
		if (TouchControl.oneThis.Lite) {
			KeyWordsfile = (TextAsset)Resources.Load ("Keywords2");
		}

		// A counting pass then a filling pass: lines 'A$B' and 'C' give texts [A, B, C] and Names
		// [A, C].
		string[] Lines = KeyWordsfile.text.Split ('\n');

		for (int i = 0; i < Lines.Length; i++) {
			for (int j = 0; j < Lines[i].Split ('$').Length; j++) {
				KeywordCount += 1;
			}
		}
		texts = new string[KeywordCount];

		Names = new string[Lines.Length];

		for (int i = 0; i < Names.Length; i++) {
			Names [i] = Lines [i].Split ('$') [0];
		}

		KeywordCount = 0;

		for (int i = 0; i < Lines.Length; i++) {
			for (int j = 0; j < Lines[i].Split ('$').Length; j++) {
				texts [KeywordCount] = Lines[i].Split ('$')[j];
				KeywordCount += 1;
			}
		}

	}

	public void ReceiveInputingText()
	{
			// Old results go before the new text is stored, so the next rebuild fills an empty
			// grid.
			while(root.transform.childCount>0)
			{
				NGUITools.Destroy (root.transform.GetChild (0));
			}
		
		inputingText = GetComponent<InputField>().text;
	}


	void Update ()
	{
		if (Time.time > timeToDo) 
		{			
			timeToDo = Time.time + 0.8f;
			if (inputingText != inputingTextTemp) 
			{
				inputingTextTemp = inputingText;

				GetIndex ();
				string[] list = MakeList ();
				string[] listB = MakeListB (list);

				for (int i = 0; i < list.Length; i++) 
				{
					// listB is packed from the front, so the first empty slot ends the results.
					if (listB [i] == string.Empty)
						break;

					GameObject ResultItem = NGUITools.AddChild (root, item);
					root.GetComponent<UIGrid> ().Reposition ();
					root.transform.parent.GetComponent<UIScrollView>().ResetPosition(); 
					ResultItem.name = listB [i];

					ResultItem.transform.GetChild (0).GetComponent<UILabel> ().text = ExtraLabel(listB [i]);
				}
			}
		}
			
	}
	
	/// <summary>
	/// Scores how much of textA's start appears at offsets 0 to 9 of textB, ignoring case: per
	/// offset it counts leading matching characters and returns the largest. 'ab' against 'xxAb'
	/// scores 2 at offset 2; offsets past textB's end give negative counts.
	/// </summary>
	int Compare (string textA, string textB) 
	{
		int max = 10;
		int[] eachCount = new int[max];
		int[] correctCount = new int[max];
		for( int i=0; i<max; i++ )
		{
			eachCount[i] = Mathf.Min(textA.Length, textB.Length-i);
			correctCount[i] = eachCount[i];
			for( int j=0; j<eachCount[i]; j++ )
			{
				string a = textA.Substring(j, 1);
				string b = textB.Substring(j+i, 1);
				if( a.ToLower() != b.ToLower() )
				{
					correctCount[i] = j;
					break;
				}
			}
		}
		int n = Mathf.Max(correctCount);

		return n;
	}
	
	void GetIndex()
	{
		// Slot 0 stays null, as only scores from 1 up are kept.
		gotIndex = new int[inputingText.Length+1][];
		for( int i=1; i<inputingText.Length+1; i++ )
		{
			gotIndex[i] = new int[100];
		}
		
		int[] gotCount = new int[inputingText.Length+1];
		for( int i=0; i<texts.Length; i++ )
		{
			int n = Compare(inputingText, texts[i]);
			if( n > 0 && n <= inputingText.Length && gotCount[n] < 100 )
			{
				// Stored one up, as 0 marks an empty slot.
				gotIndex[n][gotCount[n]] = i + 1;
				gotCount[n]++;
			}
		}
	}
	
	string[] MakeList()
	{
		maxLengthOfList = 0;
		string[] list = new string[100];
		for( int i=0; i<100; i++ )
		{
			list[i] = string.Empty;
		}
		bool getOne = false;
		// Walks from the highest score down and keeps only the first non-empty bucket, so every
		// result shares the best score; maxLengthOfList records the longest result.
		for( int i=inputingText.Length; i>0; i-- )
		{
			for( int j=0; j<100; j++ )
			{
				if( gotIndex[i][j] == 0 )
				{
					break;
				}
				else
				{
					list[j] = texts[gotIndex[i][j] - 1];
					maxLengthOfList = Mathf.Max(list[j].Length, maxLengthOfList);
					getOne = true;
				}
			}
			if( getOne )
			{
				break;
			}
		}
		return list;
	}
	
	string[] MakeListB(string[] list)
	{
		string[] listB = new string[100];
		for( int i=0; i<100; i++ )
		{
			listB[i] = string.Empty;
		}
		int count = 0;
		
		// Orders by length, shortest first and input order within a length, skipping empty slots:
		// [abcd, ab, abc] becomes [ab, abc, abcd].
		for( int shortLength=1; shortLength<=maxLengthOfList; shortLength++ )
		{
			for( int j=0; j<100; j++ )
			{
				if( list[j].Length == shortLength )
				{
					listB[count] = list[j];
					count++;
				}
			}
		}
		return listB;
	}

	string ExtraLabel(string SearchedName)
	{
		
		string[] Lines = KeyWordsfile.text.Split ('\n');

		// break leaves only the inner loop, so the last line holding the name supplies the label.
		for (int i = 0; i < Lines.Length; i++) {
			for (int j = 0; j < Lines[i].Split ('$').Length; j++) {
				if (SearchedName == Lines [i].Split ('$') [j]) {
					LabelName = ExtraLabel2 (SearchedName, Lines [i]);
					break;
				}

			}
		}
		etb = new StringBuilder ();
		etb.Append (SearchedName).Append("  (").Append(LabelName).Append(")");
		LabelName = etb.ToString ();

		return LabelName;
	}

	string ExtraLabel2(string SearchedName, string relationName)
	{
		etb2 = new StringBuilder ();

		int OtherCount = 0;

		// Joins the line's other entries with ', ' and no trailing separator: line 'A$B$C' with
		// 'B' gives 'A, C', so ExtraLabel shows 'B  (A, C)'.
		for (int i = 0; i < relationName.Split ('$').Length; i++) {
			if (SearchedName != relationName.Split ('$') [i] &&
				OtherCount < relationName.Split ('$').Length-2) {
				etb2.Append (relationName.Split ('$') [i]);
				etb2.Append (", ");
				} 
			else if (SearchedName != relationName.Split ('$') [i] &&
				OtherCount == relationName.Split ('$').Length-2) {
				etb2.Append (relationName.Split ('$') [i]);
				}
			if (SearchedName != relationName.Split ('$') [i]) OtherCount += 1;
			}
		return etb2.ToString();
	}

}
