using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The interface words by key, from the bundled word_cn text (one JSON object of key and word).
/// </summary>
public class WordManager {
	
	private Dictionary<string,string> words;
	
	public WordManager(){
		TextAsset text=Resources.Load(GameSetting.RES_TEXT_WORD_CN, typeof(TextAsset)) as TextAsset;
		if(text==null){
			Debug.LogError("words not exists");
			words=new Dictionary<string,string>();
		}else{
			words=JsonMapper.ToObject<Dictionary<string,string>>(text.text);
		}
	}
	
	/// <summary>
	/// The word for key; an unknown key is shown as itself.
	/// </summary>
	public string GetWord(string key){
		string word;
		if(key!=null&&words.TryGetValue(key,out word)){
			return word;
		}
		return key;
	}
	
	/// <summary>
	/// Puts a word on one line: line breaks become spaces and the ends are trimmed.
	/// </summary>
	public static string Trim(string word){
		if(word==null){
			return string.Empty;
		}
		return word.Replace("\r",string.Empty).Replace('\n',' ').Trim();
	}
}
