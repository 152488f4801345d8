/*
 * Keeps music, sound and level progress in one object that survives scene loads. It reads them
 * from a small binary file in the persistent data folder, or writes defaults on first run. Save
 * and Load share one field order, and read or write failures are logged, not thrown.
 */
using UnityEngine;
using System.IO;

public class OptionManager : MonoBehaviour {
	
	
	public static OptionManager instance;
	
	public bool music;
	public bool sound;
	public int levelToContinue;
	public int maxLevelReached;
	
	private static string OPTIONS_FILE_NAME = "option.dat";
	
	// Use this for initialization
	void Awake () {
		// The first instance is kept across scene loads; any later copy destroys its own object,
		// so options load only once.
		if(instance == null){
			DontDestroyOnLoad(gameObject);
			instance = this;
			CreateOrLoadOptions();
		}else{
			Destroy(gameObject);
		}
	}
	
	void CreateOrLoadOptions(){
		
		if(!FileExists()){
			CreateOptions ();
		}else{
			Load ();			
		}
		
	}
	
	public void Save(){
		
		try{
		
			OptionData data = new OptionData();

			data.music = this.music;
			data.sound = this.sound;
			data.levelContinue = this.levelToContinue;
			data.levelMax = this.maxLevelReached;
		
			using FileStream file = File.Create(Application.persistentDataPath + "/" + OPTIONS_FILE_NAME);
			BinaryWriter writer = new BinaryWriter(file);
			writer.Write(data.music);
			writer.Write(data.sound);
			writer.Write(data.levelContinue);
			writer.Write(data.levelMax);
			writer.Flush();
			file.Close();
			
		}catch(System.Exception ex){
			Debug.LogError("NO PUDO GRABARRRRR!!!!! debido a ["+ex.Message+"]");
		}
	}
	
	public void Load(){
		
		try{
		
			if(FileExists()){
				using FileStream file = File.Open(Application.persistentDataPath + "/" + OPTIONS_FILE_NAME, FileMode.Open);
				BinaryReader reader = new BinaryReader(file);
				OptionData data = new OptionData();
				data.music = reader.ReadBoolean();
				data.sound = reader.ReadBoolean();
				data.levelContinue = reader.ReadInt32();
				data.levelMax = reader.ReadInt32();
				file.Close();

				this.music = data.music;
				this.sound = data.sound;
				this.levelToContinue = data.levelContinue;
				this.maxLevelReached = data.levelMax;
			}else{
				Debug.LogError ("Data doesnt exists");
			}
			
			
		}catch(System.Exception ex){
			Debug.LogError("NO PUDO GRABARRRRR!!!!! debido a ["+ex.Message+"]");
		}
	}
	
	bool FileExists(){
		return File.Exists(Application.persistentDataPath + "/" + OPTIONS_FILE_NAME);
	}
	
	/// <summary>
	/// First-run defaults are music and sound on and both levels at zero, saved at once so the file
	/// exists on the next launch.
	/// </summary>
	void CreateOptions(){
		this.music = true;
		this.sound = true;
		this.levelToContinue = 0;
		this.maxLevelReached = 0;
		Save ();
	}
}
