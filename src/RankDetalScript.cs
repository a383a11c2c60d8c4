/*
 * Fills one leaderboard row's three child labels with a name, a rank and a value; InitPos must run
 * first, since Show and Clear write through the label fields it looks up.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankDetalScript : MonoBehaviour
{
	Text tName;
	Text rank;
	Text num;
	public RankDetalScript ()
	{

	}
	public void InitPos ()
	{
		tName = transform.Find ("Name").GetComponent<Text> ();
		rank = transform.Find ("Rank").GetComponent<Text> ();
		num = transform.Find ("Num").GetComponent<Text> ();
	}

	public void Show (string sName, int Rank, long Num)
	{
		tName.text = sName;
		rank.text = Rank.ToString ();
		num.text = Num.ToString ();
	}

	public void Clear ()
	{
		tName.text = string.Empty;
		rank.text = string.Empty;
		num.text = string.Empty;
	}
}
