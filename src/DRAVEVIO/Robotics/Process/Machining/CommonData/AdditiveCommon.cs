/*
 * Holds shared machining data types: a cutter load record, a coordinate-to-target attachment,
 * tunable process parameters, and the built-in speed and zone tables. SysDataList fills its two
 * instance lists on construction by parsing fixed "Key:value" rows. It also offers a static,
 * lazily cached speed table through Res and an uncached one through GetSpeedInfos. Each ZoneInfo
 * decides from its name whether it is system data, and "fine" is also flagged as the stop point.
 * Rows are parsed by position, so the key text before each colon is never checked.
 */
using DRAVEVIO.Robotics.Math;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DRAVEVIO.Robotics.Process.Machining.CommonData
{
    public class CutterLoadData
    {
        /// <summary>
        /// Defines the Mass
        /// </summary>
        public double Mass { get; set; }

        /// <summary>
        /// Defines the Cog
        /// </summary>
        public Vector3 Cog { get; set; }

        /// <summary>
        /// Defines the Aom
        /// </summary>
        public SQuaternion Aom { get; set; }

        /// <summary>
        /// Defines the Inertia
        /// </summary>
        public Vector3 Inertia { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CutterLoadData"/> class.
        /// </summary>
        public CutterLoadData()
        {
            // Aom is the only member given an instance here. Mass starts at 0, and Cog and Inertia
            // keep their type's default until assigned.
            Aom = new SQuaternion();
        }
    }

    /// <summary>
    /// 用于约束坐标系与目标之间的依赖关系
    /// </summary>
    public class CoordAttachment
    {
        /// <summary>
        /// 被附加目标名
        /// </summary>
        public string AttachedTargetName { get; set; } = string.Empty;
        /// <summary>
        /// 被附加实体类型
        /// </summary>
        public EntityType entityType { get; set; }
        /// <summary>
        /// 偏移
        /// </summary>
        public SMatrix4 AttachOffsetinParent { get; set; }

        public CoordAttachment()
        {
            // The offset starts as a fresh SMatrix4 so readers need no null check;
            // AttachedTargetName likewise starts empty rather than null.
            AttachOffsetinParent = new SMatrix4();
        }
    }

    /// <summary>
    /// 工程参数，收集性能相关可修改参数
    /// </summary>
    public class ProcessProp
    {
        /// <summary>
        /// 切入切出距离
        /// </summary>
        public double Indentation { get; set; }

        /// <summary>
        /// 切入角
        /// </summary>
        public double Lead { get; set; }

        /// <summary>
        /// 倾斜角
        /// </summary>
        public double Tilt { get; set; }
    }

    /// <summary>
    /// Defines the <see cref="SysDataList" />
    /// The sys data inside Process project
    /// Defines system data about speed and zone 
    /// </summary>
    public class SysDataList
    {
        /// <summary>
        /// Both lists are public fields. ProcessTemp treats a null list as absent and writes no sys
        /// file name for it.
        /// </summary>
        public List<ZoneInfo> zoneInfos;
        public List<SpeedInfo> speedInfos;

        public SysDataList()
        {
            // The lists must exist before the Init calls below, because those methods only append
            // to them.
            speedInfos = new List<SpeedInfo>();
            zoneInfos = new List<ZoneInfo>();
            InitSpeedInfos();//速度列表初始化
            InitZoneInfos();//转弯区数据库列表初始化
        }

        /// <summary>
        /// 速度列表初始化
        /// </summary>
        public void InitSpeedInfos()
        {
            // Each row is split on ',' into seven "Key:value" pairs and then on ':', and each
            // value is taken by position: 0 name, 1 SpeedValue, 2 TCP, 3 Oritation, 4 Leax, 5
            // Reax, 6 IsSystem. Nothing clears the list first, so calling this again appends a
            // second copy of all eleven rows.
            foreach (var item in new List<string>() {
                 @"DisPlayName:v5,SpeedValue:5,TCP:5,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v10,SpeedValue:10,TCP:10,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v20,SpeedValue:20,TCP:20,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v30,SpeedValue:30,TCP:30,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v40,SpeedValue:40,TCP:40,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v50,SpeedValue:50,TCP:50,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v60,SpeedValue:60,TCP:60,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v80,SpeedValue:80,TCP:80,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v100,SpeedValue:100,TCP:100,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v150,SpeedValue:150,TCP:150,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v200,SpeedValue:200,TCP:200,Oritation:500,Leax:5000,Reax:1000,IsSystem:true"
            })
            {
                // Adding, removing or reordering a pair in any row shifts every index read below,
                // so each row must keep exactly this field order.
                var firstSplit = item.Split(',');
                var name = firstSplit[0].Split(':')[1];
                // No format provider is passed, so the current culture applies. These rows hold
                // only whole numbers, so no decimal separator is involved.
                double tcp = Convert.ToDouble(firstSplit[2].Split(':')[1]);
                double ori = Convert.ToDouble(firstSplit[3].Split(':')[1]);
                double linearaxis = Convert.ToDouble(firstSplit[4].Split(':')[1]);
                double rotatingaxis = Convert.ToDouble(firstSplit[5].Split(':')[1]);
                // Convert.ToBoolean accepts "true" or "false" in any letter case; any other text
                // throws FormatException.
                bool issystem = Convert.ToBoolean(firstSplit[6].Split(':')[1]);
                // SpeedValue is read last and passed as the final constructor argument, after
                // IsSystem. For the v5 row this gives name "v5", tcp 5, ori 500, linear 5000,
                // rotating 1000, issystem true and v_tcp 5.
                double v_tcp = Convert.ToDouble(firstSplit[1].Split(':')[1]);
                this.speedInfos.Add(new SpeedInfo(name,
                    tcp,
                    ori,
                    linearaxis,
                    rotatingaxis,
                    issystem,v_tcp));
            }
        }

        /// <summary>
        /// 转弯区数据库列表初始化
        /// </summary>
        public void InitZoneInfos()
        {
            // Rows have seven pairs in this order: name, path TCP, path orientation, path external
            // axis, orientation, linear axis and rotating axis. The fifteen rows run from "fine"
            // with all zeros up to z200, and calling this again appends them a second time.
            foreach (var item in new List<string>() {
                "Name:fine,PathTcpPath:0,PathOrientation:0,PathExiAxis:0,Orientation:0,LinearAxis:0,RotatingAxis:0",
                "Name:z0,PathTcpPath:0.3,PathOrientation:0.3,PathExiAxis:0.3,Orientation:0.03,LinearAxis:0.3,RotatingAxis:0.03",
                "Name:z1,PathTcpPath:1,PathOrientation:1,PathExiAxis:1,Orientation:0.1,LinearAxis:1,RotatingAxis:0.1",
                "Name:z5,PathTcpPath:5,PathOrientation:8,PathExiAxis:8,Orientation:0.8,LinearAxis:8,RotatingAxis:0.8",
                "Name:z10,PathTcpPath:10,PathOrientation:15,PathExiAxis:15,Orientation:1.5,LinearAxis:15,RotatingAxis:1.5",
                "Name:z15,PathTcpPath:15,PathOrientation:23,PathExiAxis:23,Orientation:2.3,LinearAxis:23,RotatingAxis:2.3",
                "Name:z20,PathTcpPath:20,PathOrientation:30,PathExiAxis:30,Orientation:3.0,LinearAxis:30,RotatingAxis:3.0",
                "Name:z30,PathTcpPath:30,PathOrientation:45,PathExiAxis:45,Orientation:4.5,LinearAxis:45,RotatingAxis:4.5",
                "Name:z40,PathTcpPath:40,PathOrientation:60,PathExiAxis:60,Orientation:6.0,LinearAxis:60,RotatingAxis:6.0",
                "Name:z50,PathTcpPath:50,PathOrientation:75,PathExiAxis:75,Orientation:7.5,LinearAxis:75,RotatingAxis:7.5",
                "Name:z60,PathTcpPath:60,PathOrientation:90,PathExiAxis:90,Orientation:9.0,LinearAxis:90,RotatingAxis:9.0",
                "Name:z80,PathTcpPath:80,PathOrientation:120,PathExiAxis:120,Orientation:12,LinearAxis:120,RotatingAxis:12",
                "Name:z100,PathTcpPath:100,PathOrientation:150,PathExiAxis:150,Orientation:15,LinearAxis:150,RotatingAxis:15",
                "Name:z150,PathTcpPath:150,PathOrientation:225,PathExiAxis:225,Orientation:23,LinearAxis:225,RotatingAxis:23",
                "Name:z200,PathTcpPath:200,PathOrientation:300,PathExiAxis:300,Orientation:30,LinearAxis:300,RotatingAxis:30"
            })
            {
                var firstSplit = item.Split(',');//[0,1]==[name,tcp],
                var name = firstSplit[0].Split(':')[1];
                // Decimal values such as "0.03" are read with the invariant culture, using '.' as the
                // decimal separator.
                double ptp = Convert.ToDouble(firstSplit[1].Split(':')[1], CultureInfo.InvariantCulture);
                double po = Convert.ToDouble(firstSplit[2].Split(':')[1], CultureInfo.InvariantCulture);
                double pe = Convert.ToDouble(firstSplit[3].Split(':')[1], CultureInfo.InvariantCulture);
                double o = Convert.ToDouble(firstSplit[4].Split(':')[1], CultureInfo.InvariantCulture);
                double l = Convert.ToDouble(firstSplit[5].Split(':')[1], CultureInfo.InvariantCulture);
                double r = Convert.ToDouble(firstSplit[6].Split(':')[1], CultureInfo.InvariantCulture);

                // Example: the z10 row yields ZoneInfo("z10", 10, 15, 15, 1.5, 15, 1.5), which the
                // constructor marks as system because the name starts with 'z'.
                this.zoneInfos.Add(new ZoneInfo(name, ptp,po,pe,o,l,r));
            }
        }



        /// <summary>
        /// Backing cache for Res. It stays null until Res is first read and then holds one list
        /// shared by every reader.
        /// </summary>
        static List<SpeedInfo> res;

        /// <summary>
        /// 速度列表初始化
        /// </summary>
        public static List<SpeedInfo> Res
        {
            get
            {
                // The first read builds the table, and later reads return the same list object.
                // Any change a caller makes to it is seen by all later readers, and it is separate
                // from every instance's speedInfos.
                if(res == null)
                {
                    res = GetSpeedInfos();
                    return res;
                }
                return res;
            }
        }

        /// <summary>
        /// Builds a new, independent list on every call. Its row literals are separate from those
        /// in InitSpeedInfos, so editing one set does not change the other.
        /// </summary>
        public static List<SpeedInfo> GetSpeedInfos()
        {
            List<SpeedInfo> infos = new List<SpeedInfo>();


            foreach (var item in new List<string>() {

                 @"DisPlayName:v5,SpeedValue:5,TCP:5,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v10,SpeedValue:10,TCP:10,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v20,SpeedValue:20,TCP:20,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v30,SpeedValue:30,TCP:30,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v40,SpeedValue:40,TCP:40,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v50,SpeedValue:50,TCP:50,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v60,SpeedValue:60,TCP:60,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v80,SpeedValue:80,TCP:80,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v100,SpeedValue:100,TCP:100,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v150,SpeedValue:150,TCP:150,Oritation:500,Leax:5000,Reax:1000,IsSystem:true",
                 @"DisPlayName:v200,SpeedValue:200,TCP:200,Oritation:500,Leax:5000,Reax:1000,IsSystem:true"
            })
            {
                var firstSplit = item.Split(',');//[0,1]==['name','tcp']
                var name = firstSplit[0].Split(':')[1];
                double tcp = Convert.ToDouble(firstSplit[2].Split(':')[1]);
                double ori = Convert.ToDouble(firstSplit[3].Split(':')[1]);
                double linearaxis = Convert.ToDouble(firstSplit[4].Split(':')[1]);
                double rotatingaxis = Convert.ToDouble(firstSplit[5].Split(':')[1]);
                bool issystem = Convert.ToBoolean(firstSplit[6].Split(':')[1]);
                double v_tcp = Convert.ToDouble(firstSplit[1].Split(':')[1]);
                infos.Add(new SpeedInfo(name,
                    tcp,
                    ori,
                    linearaxis,
                    rotatingaxis,
                    issystem, v_tcp));
            }
            return infos;
        }
    }
    /// <summary>
    /// 转弯区数据库实例
    /// </summary>
    public class ZoneInfo
    {
        /// <summary>
        /// Public fields rather than properties. In the parameterized constructor, Name alone
        /// decides IsSystem and finep.
        /// </summary>
        public string Name;
        /// <summary>
        /// tcp
        /// </summary>
        public double PathTcpPath;
        /// <summary>
        /// 姿态路径
        /// </summary>
        public double PathOrientation;
        /// <summary>
        /// 轴路径
        /// </summary>
        public double PathExiAxis;
        /// <summary>
        /// 工具姿态
        /// </summary>
        public double Orientation;
        /// <summary>
        /// 线性移动
        /// </summary>
        public double LinearAxis;
        /// <summary>
        /// 轴角度移动
        /// </summary>
        public double RotatingAxis;

        /// <summary>
        /// IsSystem is true for built-in zones, meaning names starting with 'z' and the name
        /// "fine". finep is set only for "fine" and otherwise keeps its default of false.
        /// </summary>
        public bool IsSystem;
        public bool finep;
        //zone tcp path path_orientation path_exiaxis orientation linear_external rotating_external

        public ZoneInfo()
        {
            // The default zone is named "customized_zone" and is not a system zone. Its values
            // match the z10 row except PathTcpPath, which is 1 instead of 10.
            Name = "customized_zone";
            PathTcpPath = 1;
            PathOrientation = 15;
            PathExiAxis = 15;
            Orientation = 1.5;
            LinearAxis = 15;
            RotatingAxis = 1.5;
            IsSystem = false;
        }
        public ZoneInfo(string name,double ptp,double po,double pe,double o ,double l,double r)
        {
            Name = name;
            PathTcpPath = ptp;
            PathOrientation = po;
            PathExiAxis = pe;
            Orientation = o;
            LinearAxis = l;
            RotatingAxis = r;
            // The comparison is case-sensitive: "z10" counts as system but "Z10" does not, and any
            // name beginning with a lowercase 'z' is also treated as system.
            IsSystem = name.StartsWith("z") ? true : false;
            // "fine" does not start with 'z', so it is forced to system here and also flagged as
            // the stop point through finep.
            if(name == "fine")
            {
                IsSystem = true;
                finep = true;
            }
        }
    }
}        
