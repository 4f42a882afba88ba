using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System;

/*
 * Serialzation Manager Help Class
 * 
 * DO NOT USE AS COMPONENT!
 * 
 * Methods:
 * 
 * -- SerializeToString			: serealize an object into a string
 * -- DeserializeFromString		: unserialize a string into an object
 * -- SaveFile					: save a file as .dat from an object, a string, an int or a bool
 * -- ReadFile...				: read a file as .dat into an object, a string, an int or a bool
 */

public static class SerializationManager
{
	/// <summary>
	/// Serialize an object into a string
	/// </summary>
	/// <returns>The string</returns>
	/// <param name="o">the object</param>
	public static string SerializeToString(object o)
	{
		// Base64 turns the formatter's bytes into text for the save files; DeserializeFromString
		// reverses it.
		MemoryStream st = SerializeToStream(o);
		string s = Convert.ToBase64String(st.ToArray());

		st.Close();
		
		return s;
	}
	
	/// <summary>
	/// deserializes from a string
	/// </summary>
	/// <returns>The object deserialized</returns>
	/// <param name="text">the string containing the oject</param>
	public static object DeserializeFromString(string text)
	{
		// Text that is not Base64, such as a hand-edited file, throws FormatException here.
		Byte[] bytes = Convert.FromBase64String(text);
		
		MemoryStream streamer = new MemoryStream(bytes);
		
		object ob = DeserializeFromStream(streamer);
		
		streamer.Close();
		
		return ob;
	}
	
	
	/// <summary>
	/// Serialize the object into a stream.
	/// </summary>
	/// <returns>The MemoryStream serialized.</returns>
	/// <param name="o">the object</param>
	public static MemoryStream SerializeToStream(object o)
	{
		MemoryStream stream = new MemoryStream();
		
		IFormatter formatter = new BinaryFormatter();
		// The stream is left at its end; ToArray reads it whole regardless of position.
		formatter.Serialize(stream, o);
		
		return stream;
	}
	
	/// <summary>
	/// Desrealizes from a stream
	/// </summary>
	/// <returns>The deserialized object</returns>
	/// <param name="stream">The stream containing the object</param>
	public static object DeserializeFromStream(MemoryStream stream)
	{
		IFormatter formatter = new BinaryFormatter();
		// The binder limits which types the stream may name; see PlainValuesBinder.
		formatter.Binder = new PlainValuesBinder();
		// Rewinds so a stream just written can be read from its start.
		stream.Seek(0, SeekOrigin.Begin);
		object o = formatter.Deserialize(stream);
		// Closes the caller's stream, so it can't be read again afterwards.
		stream.Close();
		return o;
	}
	
	/// <summary>
	/// Saves an infomation in an specified file.
	/// </summary>
	/// <param name="file">the file name.</param>
	/// <param name="info">the info to be saved.</param>
	public static void SaveFile(string file,object info)
	{
		// Every file is name.dat under persistentDataPath. Values read back through ReadFileObject
		// must be primitives, strings or arrays of them, the types the binder admits.
		string dir = Application.persistentDataPath + "/" + file + ".dat";
		
		// Serialized before the file is opened, so a failure leaves the saved file as it was.
		byte[] b = new System.Text.UTF8Encoding(true).GetBytes(SerializeToString(info));
		
		// Create truncates an existing file, so each save replaces the whole value.
		FileStream fs = new FileStream(dir, FileMode.Create);
		
		fs.Write(b, 0, b.Length);
		
		fs.Close();
	}//end st
	
	/// <summary>
	/// Saves an infomation in an specified file.
	/// </summary>
	/// <param name="file">the file name.</param>
	/// <param name="info">the info to be saved.</param>
	public static void SaveFile(string file,string info)
	{
		string dir = Application.persistentDataPath + "/" + file + ".dat";
		
		FileStream fs = new FileStream(dir, FileMode.Create);
		
		// GetBytes writes no byte-order mark even with true, so files hold the bare text.
		byte[] b = new System.Text.UTF8Encoding(true).GetBytes(info);
		
		fs.Write(b, 0, b.Length);
		
		fs.Close();
	}//end st
	
	/// <summary>
	/// Saves an infomation in an specified file.
	/// </summary>
	/// <param name="file">the file name.</param>
	/// <param name="info">the info to be saved.</param>
	public static void SaveFile(string file,int info)
	{
		string dir = Application.persistentDataPath + "/" + file + ".dat";
		
		FileStream fs = new FileStream(dir, FileMode.Create);
		
		// An int is stored as its decimal text, e.g. 50 as "50", which ReadFileInt parses back.
		byte[] b = new System.Text.UTF8Encoding(true).GetBytes(info.ToString());
		
		fs.Write(b, 0, b.Length);
		
		fs.Close();
	}//end st
	
	/// <summary>
	/// Saves an infomation in an specified file.
	/// </summary>
	/// <param name="file">the file name.</param>
	/// <param name="info">the info to be saved.</param>
	public static void SaveFile(string file,bool info)
	{
		string dir = Application.persistentDataPath + "/" + file + ".dat";
		
		FileStream fs = new FileStream(dir, FileMode.Create);
		
		// A bool is stored as "True" or "False", which ReadFileBool parses back.
		byte[] b = new System.Text.UTF8Encoding(true).GetBytes(info.ToString());
		
		fs.Write(b, 0, b.Length);
		
		fs.Close();
	}//end st
	
	/// <summary>
	/// Reads the file as an object specified.
	/// </summary>
	/// <returns>the recovered object.</returns>
	/// <param name="file">the file name.</param>
	/// <param name="dafaultValue">the default value if not exist the file (default is "null").</param>
	public static object ReadFileObject(string file,object dafaultValue = null)
	{
		string dir = Application.persistentDataPath + "/" + file + ".dat";
		
		object ret = dafaultValue;
		
		// A missing file gives dafaultValue; a present but unreadable one throws instead.
		if(File.Exists(dir))
		{
			FileStream fs = new FileStream(dir, FileMode.Open);
			// StreamReader skips a UTF-8 byte-order mark, so files read the same with or without
			// one.
			StreamReader sr = new StreamReader(fs);
			
			string text = sr.ReadToEnd();
			
			sr.Close();
			fs.Close();
			
			// Read after the file is closed, so bad content leaves no handle open.
			ret = DeserializeFromString(text);
		}//end if
		
		return ret;
	}//end r
	
	/// <summary>
	/// Reads the file as string.
	/// </summary>
	/// <returns>the recovered string.</returns>
	/// <param name="file">the file name.</param>
	/// <param name="dafaultValue">the default value if not exist the file (default is "").</param>
	public static string ReadFileString(string file,string dafaultValue = "")
	{
		string dir = Application.persistentDataPath + "/" + file + ".dat";
		
		string ret = dafaultValue;
		
		if(File.Exists(dir))
		{
			FileStream fs = new FileStream(dir, FileMode.Open);
			StreamReader sr = new StreamReader(fs);
			
			ret = sr.ReadToEnd();
			
			sr.Close();
			fs.Close();
		}//end if
		
		return ret;
	}//end r
	
	/// <summary>
	/// Reads the file as Int32.
	/// </summary>
	/// <returns>the recovered int.</returns>
	/// <param name="file">the file name.</param>
	/// <param name="dafaultValue">the default value if not exist the file (default is 0).</param>
	public static int ReadFileInt(string file,int dafaultValue = 0)
	{
		string dir = Application.persistentDataPath + "/" + file + ".dat";
		
		int ret = dafaultValue;
		
		if(File.Exists(dir))
		{
			FileStream fs = new FileStream(dir, FileMode.Open);
			StreamReader sr = new StreamReader(fs);

			string text = sr.ReadToEnd();

			sr.Close();
			fs.Close();

			// Non-numeric or empty text throws FormatException; a value beyond int range throws
			// OverflowException.
			ret = Convert.ToInt32(text);
		}//end if
		
		return ret;
	}//end r
	
	/// <summary>
	/// Reads the file as Boolean.
	/// </summary>
	/// <returns>the recovered bool.</returns>
	/// <param name="file">the file name.</param>
	/// <param name="dafaultValue">the default value if not exist the file (default is false).</param>
	public static bool ReadFileBool(string file,bool dafaultValue = false)
	{
		string dir = Application.persistentDataPath + "/" + file + ".dat";
		
		bool ret = dafaultValue;
		
		if(File.Exists(dir))
		{
			FileStream fs = new FileStream(dir, FileMode.Open);
			StreamReader sr = new StreamReader(fs);
			
			string text = sr.ReadToEnd();
			
			sr.Close();
			fs.Close();
			
			// Case and surrounding white space are ignored; any text other than true or false
			// throws FormatException.
			ret = Convert.ToBoolean(text);
		}//end if
		
		return ret;
	}//end r

	
	/// <summary>
	/// The MD5 hasher.
	/// This method hashes the string in a MD5 format.
	/// </summary>
	/// <returns>The hashed string.</returns>
	/// <param name="strToEncrypt">the string to hash.</param>
	public static string Md5Encrypter(string strToEncrypt)
	{
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);
		
		// hash bytes
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);
		
		// Convert the hash bytes to a string (base 16)
		string hashString = "";
		
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Each byte becomes two lowercase hex digits, e.g. 10 as "0a", so 16 bytes give 32
			// characters.
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}///
		
		return hashString.PadLeft(32, '0');
	}///
	
	/// <summary>
	/// This method returns a random string of letters and numbers.
	/// </summary>
	/// <returns>the random string.</returns>
	/// <param name="length">the lenght of the returned string.</param>
	public static string GenerateRandomWord(int length)
	{
		string result = string.Empty;
		
		string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
		
		for(int l = 0; l < length; l++)
		{
			int i = UnityEngine.Random.Range(0,chars.Length);
			
			// Letters get a random case, so each of "a" and "A" comes up at 1 in 72 while each
			// digit comes up at 1 in 36. A length of zero or less returns an empty string.
			result += UnityEngine.Random.Range(0,2) == 0 ? chars[i].ToString().ToUpper() : chars[i].ToString().ToLower();
		}///
		
		return result;
	}
}///

/// <summary>
/// Save files hold plain values: primitives, strings and arrays of them, always bound to the core
/// library's types. Any other type that a file names is refused, so a changed save file can't make
/// the formatter build it.
/// </summary>
class PlainValuesBinder : SerializationBinder
{
	public override Type BindToType(string assemblyName, string typeName)
	{
		// Only the core library is searched, whatever assembly the file names.
		Type type = typeof(object).Assembly.GetType(typeName);
		// Arrays are judged by their element type: int[] passes, while object[] and int[][] are
		// refused.
		Type element = type != null && type.IsArray ? type.GetElementType() : type;

		// Names the core library doesn't know come back null and are refused like any other type.
		if (element == null || !(element.IsPrimitive || element == typeof(string)))
			throw new SerializationException("A save file holds no " + typeName);

		return type;
	}
}
