/*
 * Holds one named TCP speed record, fills it from a grid row or from a system speed name, and
 * writes it out as a speeddata declaration line.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// TCP速度信息类，用于存储机器人TCP的速度参数
    /// 包含速度名称、TCP线速度、TCP角速度等属性
    /// </summary>
    [Serializable]
    public class Speedinfo
    {
        public string Name;
        public double TCP;
        public double Ori;
        public double Leax;
        public double Reax;
        public bool isSystem;
        public Speedinfo()
        {

        }
        public Speedinfo(string name, double tcp, double ori)
        {
            Name = name;
            TCP = tcp;
            Ori = ori;
            // This constructor fixes Leax at 5000 and Reax at 50 and clears isSystem.
            Leax = 5000;
            Reax = 50;
            isSystem = false;
        }
        // 从表格行读取速度数据
        public void SetData(DataGridViewRow row)
        {
            // Cells 0 to 4 map to Name, TCP, Ori, Leax and Reax. An empty cell or a non-numeric
            // text throws, the numbers are parsed with the current culture, and isSystem is left
            // unchanged.
            Name = row.Cells[0].Value.ToString();
            TCP = Double.Parse(row.Cells[1].Value.ToString());
            Ori = Double.Parse(row.Cells[2].Value.ToString());
            Leax = Double.Parse(row.Cells[3].Value.ToString());
            Reax = Double.Parse(row.Cells[4].Value.ToString());
        }
        // 用系统速度数据构造速度信息
        public static Speedinfo CreateSystemSpeedInfo(string name)
        {
            // The name without its first character is parsed as TCP, so "v200" gives 200. Ori,
            // Leax and Reax stay 0, and a name too short to parse throws.
            return new Speedinfo { Name = name, TCP = Double.Parse(name.Substring(1)), isSystem = true };
        }
        public override string ToString()
        {
            // The en-US culture keeps a dot as the decimal separator. For example, Name s1, TCP
            // 100 and Ori 500 with the default Leax and Reax print VAR speeddata s1 :=
            // [100,500,5000,50];.
            return string.Format(new CultureInfo("en-US"), "VAR speeddata {0} := [{1},{2},{3},{4}];", Name, TCP, Ori, Leax, Reax);
        }
    }
}
