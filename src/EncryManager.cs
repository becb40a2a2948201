/*
 * Decrypts server text when its type is DES. The key is read once from the plug "des" config and
 * cached in desKey. It is applied to the trimmed Base64 text, and the result decodes as UTF-8.
 * Other types and null text pass through unchanged, and any failure is logged and gives null.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class EncryManager : SingletonBehaviour<EncryManager>
{
	private byte[] desKey;

	public string Decrypt(string text, EncryType type)
	{
		if (type != EncryType.DES || text == null)
			return text;
		try
		{
			if (desKey == null)
			{
				string conf = SingletonBehaviour<ResourceManager>.Instance.GetResource<TextAsset>(ResourceSource.plug, "config/", "des", true).text;
				desKey = Encoding.ASCII.GetBytes(ReadKeyValue.Read<jsondata_des>(conf).secKey);
			}
			using (DES des = DES.Create())
			{
				des.Key = desKey;
				return Encoding.UTF8.GetString(des.DecryptCbc(Convert.FromBase64String(text.Trim()), desKey));
			}
		}
		catch (Exception e)
		{
			Debug.LogError("Decrypt failed: " + e.Message);
			return null;
		}
	}
}
