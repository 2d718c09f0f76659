/*
 * Pairs content with the entry name, extension included, under which SaveProcessFile adds it to
 * the zip.
 */
using System.IO;

namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    /// <summary>
    /// 封装了字节流及文件名的类
    /// </summary>
    public class ExportStream 
    {
        public Stream Stream { get; set; }
        public string NameWithExtension { get; set; }
    }
}
