/*
 * Static helpers for whole text files: WriteFile replaces a file's contents, ReadFile returns a
 * file's text or an empty string on any error, and IsFileIn reports whether a file can be opened
 * and holds at least one byte.
 */
using UnityEngine;
using System;
using System.IO;

public class FileReadWrite
{
    ///写入txt数据  
    public static void WriteFile(string data, string fileName, string path)
    {
        // FileMode.Create truncates an existing file; the name gets a .txt suffix that ReadFile
        // does not add, so readers must include it in fileName.
        FileStream fs = new FileStream(path + fileName + ".txt", FileMode.Create, FileAccess.Write);
        fs.SetLength(0);
        StreamWriter sw = new StreamWriter(fs);
        sw.Write(data);
        sw.Close();
        fs.Close();
    }

    //读取txt数据  
    public static string ReadFile(string fileName, string path)
    {
        string fileContext = string.Empty;
        try
        {
            fileContext = File.ReadAllText(path + fileName);
        }
        catch { }
        return fileContext;
    }
    /// <summary>
    /// 此方法用于判断对应的文件是否有问题
    /// </summary>
    public static bool IsFileIn(string path)
    {
        try
        {
            FileStream sr;
            long length;
            byte[] writedata;
            try
            {
                sr = new FileStream(path, FileMode.Open);//创建一个FileStream文件流对象
                length = sr.Length;
                writedata = new byte[length];//创建一个byte类型数组
                sr.Read(writedata, 0, (int)length);//将 FileStream中的数据写入到数组
                sr.Close();
                sr = null;
                // An empty file counts as absent, and an open failure such as a missing path also
                // returns false.
                if (writedata.Length == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }

            }
            catch (Exception)
            {
                writedata = new byte[0];

                return false;
            }
        }
        finally
        {

        }

    }
}
