using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class Untils
{
    /// <summary>
    /// 深度拷贝
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static T DeepCopy<T>(T obj)
    {
        object retval;
        using (MemoryStream ms = new MemoryStream())
        {
            // .NET 10 has no BinaryFormatter: the copy goes through JSON of the public fields.
            System.Text.Json.JsonSerializerOptions bf = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
            System.Text.Json.JsonSerializer.Serialize(ms, obj, bf);
            ms.Seek(0, SeekOrigin.Begin);
            retval = System.Text.Json.JsonSerializer.Deserialize<T>(ms, bf);
            ms.Close();
        }
        return (T)retval;
    }
}
namespace Game.Tools { }//named by using lines; Untils itself is global
