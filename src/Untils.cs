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
            BinaryFormatter bf = new BinaryFormatter();
            // Every type in the object graph must be marked [Serializable], or Serialize throws
            // SerializationException.
            bf.Serialize(ms, obj);
            ms.Seek(0, SeekOrigin.Begin);
            retval = bf.Deserialize(ms);
            ms.Close();
        }
        return (T)retval;
    }
}
namespace Game.Tools { }//named by using lines; Untils itself is global
