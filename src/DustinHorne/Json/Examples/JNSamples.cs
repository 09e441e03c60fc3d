using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System;

namespace DustinHorne.Json.Examples
{	
	// Class model for serializing/deserializing
	// Does not have to be a subclass
	[Serializable]
	public class JNSimpleObjectModel 
	{
		public int IntValue { get; set; }
		public float FloatValue { get; set; }
		public string StringValue { get; set; }
		public List<int> IntList { get; set; }
		public JNObjectType ObjectType { get; set; }
	}
	
	// Demonstrates that subclass fields will also serialize
	public class JNSubClassModel:JNSimpleObjectModel
	{
		public string SubClassStringValue { get; set; }
	}
		
	public class JNSimpleObjectSample
	{
		/// <summary>
		/// Round-trips the object through a JSON string. The log shows 4, the length of IntList.
		/// </summary>
		public void Sample()
		{
			// create object that we wish to serialize
			JNSimpleObjectModel obj = new JNSimpleObjectModel()
			{
				IntValue = 5,
				FloatValue = 4.98f,
				StringValue = "Simple Object",
				IntList = new List<int>() { 4, 7, 25, 34 },
				ObjectType = JNObjectType.BaseClass
			};
			
			// Serialize it to JSON as a string
			string json = JsonConvert.SerializeObject(obj);
				
			// Deserialize it back into an object
			JNSimpleObjectModel deserialized = JsonConvert.DeserializeObject<JNSimpleObjectModel>(json);
			
			// test a value to show deserialization works
			Debug.Log(deserialized.IntList.Count);
		}
	}
	
	public class JNBsonSample
	{
		public void Sample()
		{
			// create object that we wish to serialize
			JNSimpleObjectModel obj = new JNSimpleObjectModel()
			{
				IntValue = 5,
				FloatValue = 4.98f,
				StringValue = "Simple Object",
				IntList = new List<int>() { 4, 7, 25, 34 },
				ObjectType = JNObjectType.BaseClass
			};
			
			// Serialize it to BSON as a byte[]
			byte[] bson = new byte[0];
			using(MemoryStream ms = new MemoryStream())
			{
				using(var writer = new BsonWriter(ms))
				{
					var serializer = new JsonSerializer();
        			serializer.Serialize(writer, obj);	
				}
				
				// The bytes are copied after the writer's using block, so the writer has finished
				// the document first. ToArray still works on a MemoryStream after it is closed.
				bson = ms.ToArray();
				
				// Because some API's use string data, convert it to a string
				string b64bson = Convert.ToBase64String(bson);
				// Base64 turns every 3 bytes into 4 characters, so a 30-byte document logs as 40
				// characters.
				Debug.Log(b64bson);
			}
			
			// Deserialize it back into an object
			JNSimpleObjectModel deserialized;
			// Reads back the same bytes written above, so StringValue should come back as "Simple
			// Object".
			using(MemoryStream ms = new MemoryStream(bson))
			{
				using(var reader = new BsonReader(ms))
				{
					var serializer = new JsonSerializer();
        			// Deserialize can return null, which is why the value is checked before
        			// logging.
        			deserialized = serializer.Deserialize<JNSimpleObjectModel>(reader);	
				}
			}
			
			// test a value to show deserialization works
			if(deserialized != null)
				Debug.Log(deserialized.StringValue);
		}
	}
}
