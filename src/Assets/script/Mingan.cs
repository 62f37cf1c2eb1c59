/*
 * Checks a name input on every physics step against a word list loaded from
 * Resources/Data/minganci, one word per line, and replaces the input text with a notice on a
 * match.
 */
using UnityEngine;

public class Mingan : MonoBehaviour {
	public UIInput intput;
	private string[] minganci;
	void Start () {
		minganci=Resources.Load("Data/minganci").ToString().Split('\n');
	}
	void Update () {
	
	}
	void FixedUpdate()//判断名称是否包含敏感词汇
	{
		for(int i=0;i<minganci.Length;i++)
		{
			if(minganci[i]!=string.Empty)
			{
				if(intput.value.Contains(minganci[i]))//该名字包含敏感词汇表中的词汇
				{
					// A match counts only when the word and the input both have at least three
					// characters, or both have exactly two. Single-character words never trigger
					// it.
					if(minganci[i].Length>=3&&intput.value.Length>=3)//如果该名字的长度大于等于3且敏感词汇表中对应的词汇长度大于等于3字算作敏感词汇
					{
						intput.value="包含敏感词汇";
						break;
					}
					else if(minganci[i].Length==2&&intput.value.Length==2)//如果该名字的长度等于2且敏感词汇表中对应的词汇长度等于2字算作敏感词汇
					{
						intput.value="包含敏感词汇";
						break;
					}
				}	
			}
		}
	}
}
