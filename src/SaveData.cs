/*
 * Wraps an Account so it can be serialized, and provides file helpers that all build their path
 * with pathForDocumentsFile. SaveGameData and LoadGameData write and read any serializable object
 * with BinaryFormatter. writeStringToFile and readStringFromFile store and read back a single line
 * of text. Because the class is marked Serializable, a whole SaveData, with its Account, can
 * itself be passed to SaveGameData.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary; 

using System;

[System.Serializable] 
public class SaveData 
{
	public Account m_Account;

	public SaveData()
	{
		//런쳐 계정 저장소
		m_Account = new Account();
	}
	//읽어온 계정 정보 설정
	public void SetAccount(Account pAccount)
	{
		m_Account = pAccount;
	}
	//계정 정보를 가져온다.
	public Account GetAccount()
	{
		return m_Account;
	}
	public void SaveGameData<T>(T t, string filename) 
	{ 
    		string path = pathForDocumentsFile(filename);

    		BinaryFormatter outStream = new BinaryFormatter();
    		// FileMode.Create truncates an existing file, so each save replaces the previous
    		// contents.
    		FileStream f = new FileStream(path, FileMode.Create);
    		outStream.Serialize(f, t);
    		f.Close();
	}

	public T LoadGameData<T>(string filename) 
	{
        	string path = pathForDocumentsFile(filename);
        	BinaryFormatter inStream = new BinaryFormatter();
        	// FileMode.Open throws when the file is missing, so IsHaveFile can be checked first.
        	// The finally block closes the stream even when deserializing or the cast to T fails.
        	FileStream f = new FileStream(path, FileMode.Open);
        	try
        	{
        		return (T)inStream.Deserialize(f);
        	}
        	finally
        	{
        		f.Close();
        	}
	} 

	public bool IsHaveFile(string filename)
	{
	       	string path = pathForDocumentsFile(filename);

		if(!File.Exists(path))
		{
			return false;
		}
		return true;
	}

	//파일저장
	public void writeStringToFile(string str, string filename)
	{
		string path = pathForDocumentsFile(filename);

		FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write);
		StreamWriter sw = new StreamWriter(fs);
    		sw.WriteLine(str);
    		sw.Close();
		fs.Close();
	}
	//파일읽어오기
	public string readStringFromFile(string filename)
	{
		string path = pathForDocumentsFile(filename);

		if(File.Exists(path))
		{
			FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
		    	StreamReader sr = new StreamReader(fs);
		    	string line;
		    	// Only the first line is returned. A missing file gives null, and so does an empty
		    	// one, because ReadLine returns null at end of stream.
		    	line = sr.ReadLine();
		    	sr.Close();
			fs.Close();
			return line;
		}
		return null;
	}

	public string pathForDocumentsFile(string filename)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Removing the last five characters turns "/x/Game.app/Data" into "/x/Game.app", the
			// next step drops "/Game.app", and the result is "/x/Documents/" plus the filename.
			string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
			path = path.Substring(0, path.LastIndexOf('/'));
			return Path.Combine(Path.Combine(path, "Documents"), filename);
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			string path = Application.persistentDataPath;
			// Uses the parent of persistentDataPath: "/a/b/files" becomes "/a/b".
			path = path.Substring(0, path.LastIndexOf('/'));
			return Path.Combine(path, filename);
		}
		else
		{
			string path = Application.dataPath;
			// Uses the parent of dataPath; in the editor that is the folder holding Assets.
			path = path.Substring(0, path.LastIndexOf('/'));
			return Path.Combine(path, filename);
		}
	}
};
