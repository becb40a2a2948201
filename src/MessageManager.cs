/*
 * Sends HTTP GETs from a coroutine and passes each reply to callbacks. HttpSend turns a path and
 * its argument list into a full address with BuildUrl. Send then waits on WWW and calls ok with
 * the body or fail with the error text, each tagged with the caller's EncryType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class MessageManager : SingletonBehaviour<MessageManager>
{
	public void HttpSend(string url, Action<HttpRespondData> ok, Action<HttpRespondData> fail, EncryType type, params object[] args)
	{
		StartCoroutine(Send(BuildUrl(url, args), ok, fail, type));
	}

	private static string BuildUrl(string url, object[] args)
	{
		int q = url.IndexOf('?');
		StringBuilder sb = new StringBuilder(GameConfig.cServerAddress).Append(q < 0 ? url : url.Substring(0, q));
		if (q < 0)
			return sb.ToString();
		List<object> values = new List<object>();
		Flatten(args, values);
		string[] names = url.Substring(q + 1).Split(';');
		for (int i = 0; i < names.Length; i++)
		{
			// Values are paired with names by position. A name with no value gets an empty value,
			// and values beyond the last name are dropped. For example, the path "a/b?id;name"
			// with the single argument 7 gives "a/b?id=7&name=" after the server address.
			object v = i < values.Count ? values[i] : null;
			string s = v == null ? "" : Convert.ToString(v, CultureInfo.InvariantCulture);
			sb.Append(i == 0 ? '?' : '&').Append(names[i]).Append('=').Append(Uri.EscapeDataString(s));
		}
		return sb.ToString();
	}

	private static void Flatten(object[] args, List<object> values)
	{
		if (args == null)
			return;
		foreach (object a in args)
		{
			// A nested object array is spread in place, so each name still meets exactly one
			// value.
			if (a is object[] inner)
				Flatten(inner, values);
			else
				values.Add(a);
		}
	}

	private IEnumerator Send(string url, Action<HttpRespondData> ok, Action<HttpRespondData> fail, EncryType type)
	{
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null)
		{
			if (ok != null)
				ok(new HttpRespondData { respond = www.text, encryType = type });
		}
		else
		{
			Debug.LogError("http error: " + www.error);
			if (fail != null)
				fail(new HttpRespondData { respond = www.error, encryType = type });
		}
	}
}
