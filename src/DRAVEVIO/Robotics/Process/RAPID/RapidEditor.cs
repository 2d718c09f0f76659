/*
 * Provides an editable RAPID code view and a set of RAPID token rule tables. RapidEditor is a text
 * editor control that gets its colouring from syntax-mode definition files read from disk, and
 * only once InitEditStrategy is called; the constructor sets just the editing, line-number and
 * encoding options. Each token class fills a scope-name-to-pattern dictionary in its constructor
 * through the shared DicConstructor helper. The pattern text is either a regex or a pipe-separated
 * list of words. RapidEditor does not refer to these token classes; its highlighting depends only
 * on the files it loads.
 */
using ICSharpCode.TextEditor;
using System;
using System.IO;
using System.Reflection;
using ICSharpCode.TextEditor.Document;
using System.Collections.Generic;
using System.Text;

namespace DRAVEVIO.Robotics.Process.RAPID
{
    public class RapidEditor : TextEditorControl
    {
        /// <summary>
        /// Construction leaves highlighting at the control's default; InitEditStrategy has to be
        /// called separately to switch to RAPID colouring.
        /// </summary>
        public RapidEditor()
        {
            this.initLayoutAndProperty();
        }
        private void initLayoutAndProperty()
        {
            this.ReadOnly = false;
            this.ShowLineNumbers = true;
            this.Encoding = System.Text.Encoding.UTF8;
        }

        public void InitEditStrategy()
        {
            // 获取工作目录
            String GetAppDir()
            {
                // Resolves to a Machining folder beside the folder that holds the executing
                // assembly. For example, an assembly in X\bin gives X\bin\..\Machining, which is
                // X\Machining. The backslash separator ties this path to Windows.
                return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "..\\Machining");
            }
            // The syntax-mode definition files are looked for in the System Library subfolder of
            // that Machining folder.
            String _appDir = Path.Combine(GetAppDir(), "System Library");
            // 获取syntax文件夹，读取文件夹下所有 高亮显示语法配置文件 显示
            if (Directory.Exists(_appDir))
            {
                // When the folder is missing, the method returns without error and the editor
                // keeps whatever highlighting it already had.
                FileSyntaxModeProvider fsmProvider = new FileSyntaxModeProvider(_appDir);
                // The provider is registered with the process-wide HighlightingManager, so the
                // modes it defines become findable by name from any editor in the process.
                HighlightingManager.Manager.AddSyntaxModeFileProvider(fsmProvider);
                //显式地设置默认Editor的Document的Strategy为Rapid
                IHighlightingStrategy Rapid_or = HighlightingManager.Manager.FindHighlighter("RAPID");
                // The name RAPID must match a mode name declared in one of the loaded definition
                // files.
                base.Document.HighlightingStrategy = Rapid_or;
                // Applies the same named strategy through the control as well, not only on the
                // document's property.
                this.SetHighlighting("RAPID");
            }
        }
    }
    /// <summary>
    /// Base for the RAPID rule tables: each dictionary entry maps a dotted scope name, such as
    /// keyword.control.rapid, to the pattern text for that scope.
    /// </summary>
    public class RAPIDToken
    {
        public Dictionary<string, string> MatchRulePairs { get; set; }
        public string Description { get; set; }
        public string ToKenName { get; set; }
        /// <summary>
        /// Runs before any derived constructor body, so MatchRulePairs already exists when
        /// subclasses call DicConstructor. Description and ToKenName stay empty unless a caller
        /// sets them.
        /// </summary>
        public RAPIDToken()
        {
            MatchRulePairs = new Dictionary<string, string>();
            Description = string.Empty;
            ToKenName = string.Empty;
        }
        /// <summary>
        /// Uses res[0] as the scope name and res[1] as its pattern, ignoring any further elements.
        /// res needs at least two elements. A scope name already in the dictionary makes Add throw
        /// ArgumentException.
        /// </summary>
        public void DicConstructor(string[] res)
        {
            string tokenName = res[0];
            MatchRulePairs.Add(tokenName, res[1]);
        }
    }
    public class RAPIDComment : RAPIDToken
    {
        /// <summary>
        /// Matches from an exclamation mark to the end of the line, for example the whole of "!
        /// move home".
        /// </summary>
        private string[] res1 = new string[2] { "comment.line.character.rapid", "!.*$" };
        public RAPIDComment()
        {
            DicConstructor(res1);
        }
    }
    public class RAPIDKeyword : RAPIDToken
    {
        /// <summary>
        /// Each pair in this class becomes its own dictionary entry, so the four scope names here
        /// must differ from each other.
        /// </summary>
        private string[] res1 = new string[2] { "keyword.control.rapid", "IF|THEN|ELSE|ELSEIF|ENDIF|FOR|FROM|TO|DO|ENDFOR|WHILE|DO|ENDWHILE|RETURN|CONNECT|EXIT|GOTO|RAISE|RETRY|TRYNEXT" };
        private string[] res2 = new string[2] { "keyword.storage.modifier.rapid", "LOCAL|CONST|VAR|PERS|IN|OUT|INOUT" };
        private string[] res3 = new string[2] { "keyword.control.type.rapid", "MODULE|ENDMODULE|PROC|ENDPROC|FUNC|ENDFUNC|RECORD|ENDRECORD" };
        /// <summary>
        /// Uses the same support.type.rapid scope name as RAPIDSupport. This causes no clash
        /// because each instance has its own dictionary.
        /// </summary>
        private string[] res4 = new string[2] { "support.type.rapid", "bool|byte|num|string" };


        public RAPIDKeyword()
        {
            DicConstructor(res1);
            DicConstructor(res2);
            DicConstructor(res3);
            DicConstructor(res4);
        }
    }
    public class RAPIDSupport : RAPIDToken
    {
        /// <summary>
        /// Data type names, all grouped under the support.type.rapid scope.
        /// </summary>
        private string[] res1 = new string[2] { "support.type.rapid", "aiotrigg|btnres|busstate|buttondata|clock|confdata|corrdescr|datapos|dionum|dir|dnum|errdomain|errnum|errstr|errtype|event_type|exec_level|extjoint|handler_type|icondata|identno|intnum|iodev|iounit_state|jointtarget|listitem|loaddata|loadidnum|loadsession|mecunit|motsetdata|opcalc|opnum|orient|paridnum|paridvalidnum|pathrecid|pos|pose|progdisp|rawbytes|restartdata|rmqheader|rmqmessage|rmqslot|robjoint|robtarget|shapedata|signalxx|socketdev|socketstatus|speeddata|stoppointdata|stringdig|switch|symnum|syncident|taskid|tasks|testsignal|tooldata|tpnum|trapdata|triggdata|triggios|triggiosdnum|triggstrgo|tunetype|uishownum|wobjdata|wzstationary|wztemporary|zonedata" };
        /// <summary>
        /// Instruction and function names share one scope, support.function.rapid, in a single
        /// alternation.
        /// </summary>
        private string[] res2 = new string[2] { "support.function.rapid", "AccSet|ActUnit|Add|AliasIO|BitClear|BitSet|BookErrNo|Break|CallByVar|CancelLoad|CheckProgRef|CirPathMode|Clear|ClearIOBuff|ClearPath|ClearRawBytes|ClkReset|ClkStart|ClkStop|Close|CloseDir|ConfJ|ConfL|CopyFile|CopyRawBytes|CorrClear|CorrCon|CorrDiscon|CorrWrite|DeactUnit|Decr|DitherAct|DitherDeact|DropWObj|EOffsOff|EOffsOn|EOffsSet|EraseModule|ErrLog|ErrRaise|ErrWrite|ExitCycle|GetDataVal|GetSysData|GetTrapData|GripLoad|HollowWristReset|IDelete|IDisable|IEnable|IError|Incr|IndAMove|IndCMove|IndDMove|IndReset|IndRMove|InvertDO|IOBusStart|IOBusState|IODisable|IOEnable|IPers|IRMQMessage|ISignalAI|ISignalAO|ISignalDI|ISignalDO|ISignalGI|ISignalGO|ISleep|ITimer|IVarValue|IWatch|Label|Load|LoadId|MakeDir|ManLoadIdProc|MechUnitLoad|MotionSup|MoveAbsJ|MoveC|MoveCDO|MoveCSync|MoveExtJ|MoveJ|MoveJDO|MoveJSync|MoveL|MoveLDO|MoveLSync|MToolRotCalib|MToolTCPCalib|Open|OpenDir|PackDNHeader|PackRawBytes|PathAccLim|PathRecMoveBwd|PathRecMoveFwd|PathRecStart|PathRecStop|PathResol|PDispOff|PDispOn|PDispSet|ProcCall|ProcerrRecovery|PulseDO|RaiseToUser|ReadAnyBin|ReadBlock|ReadCfgData|ReadErrData|ReadRawBytes|RemoveDir|RemoveFile|RenameFile|Reset|ResetPPMoved|ResetRetryCount|RestoPath|Rewind|RMQEmptyQueue|RMQFindSlot|RMQGetMessage|RMQGetMsgData|RMQGetMsgHeader|RMQReadWait|RMQSendMessage|RMQSendWait|Save|SCWrite|SearchC|SearchExtJ|SearchL|SenDevice|Set|SetAllDataVal|SetAO|SetDataSearch|SetDataVal|SetDO|SetGO|SetSysData|SingArea|SkipWarn|SocketAccept|SocketBind|SocketClose|SocketConnect|SocketCreate|SocketListen|SocketReceive|SocketSend|SoftAct|SoftDeact|SpeedRefresh|SpyStart|SpyStop|StartLoad|StartMove|StartMoveRetry|STCalib|STClose|StepBwdPath|STIndGun|STIndGunReset|SToolRotCalib|SToolTCPCalib|Stop|STOpen|StopMove|StopMoveReset|StorePath|STTune|STTuneReset|SyncMoveOff|SyncMoveOn|SyncMoveResume|SyncMoveSuspend|SyncMoveUndo|SystemStopAction|TestSignDefine|TestSignReset|TextTabInstall|TPErase|TPReadDnum|TPReadFK|TPReadNum|TPShow|TPWrite|TriggC|TriggCheckIO|TriggEquip|TriggInt|TriggIO|TriggJ|TriggL|TriggLIOs|TriggRampAO|TriggSpeed|TriggStopProc|TryInt|TuneReset|TuneServo|UIMsgBox|UIShow|UnLoad|UnpackRawBytes|VelSet|WaitAI|WaitAO|WaitDI|WaitDO|WaitGI|WaitGO|WaitLoad|WaitRob|WaitSyncTask|WaitTestAndSet|WaitTime|WaitUntil|WaitWObj|WarmStart|WorldAccLim|Write|WriteAnyBin|WriteBin|WriteBlock|WriteCfgData|WriteRawBytes|WriteStrBin|WriteVar|WZBoxDef|WZCylDef|WZDisable|WZDOSet|WZEnable|WZFree|WZHomeJointDef|WZLimJointDef|WZLimSup|WZSphDef|Abs|ACos|AOutput|ArgName|ASin|ATan|ATan2|BitAnd|BitCheck|BitLSh|BitNeg|BitOr|BitRSh|BitXOr|ByteToStr|CalcJointT|CalcRobT|CalcRotAxFrameZ|CalcRotAxisFrame|CDate|CJointT|ClkRead|CorrRead|Cos|CPos|CRobT|CSpeedOverride|CTime|CTool|CWObj|DecToHex|DefAccFrame|DefDFrame|DefFrame|Dim|Distance|DnumToNum|DotProd|DOutput|EulerZYX|EventType|ExecHandler|ExecLevel|Exp|FileSize|FileTime|FSSize|GetMecUnitName|GetNextMechUnit|GetNextSym|GetSysInfo|GetTaskName|GetTime|GInputDnum|GOutput|GOutputDnum|HexToDec|IndInpos|IndSpeed|IOUnitState|IsFile|IsMechUnitActive|IsPers|IsStopMoveAct|IsStopStateEvent|IsSyncMoveOn|IsSysId|IsVar|MaxRobSpeed|MirPos|ModExist|ModTime|MotionPlannerNo|NonMotionMode|NOrient|NumToDnum|NumToStr|Offs|OpMode|OrientZYX|ORobT|ParIdPosValid|ParIdRobValid|PathLevel|PathRecValidBwd|PathRecValidFwd|PFRestart|PoseInv|PoseMult|PoseVect|Pow|PPMovedInManMode|Present|ProgMemFree|RawBytesLen|ReadBin|ReadDir|ReadMotor|ReadNum|ReadStr|ReadStrBin|ReadVar|RelTool|RemainingRetries|RMQGetSlotName|RobName|RobOS|Round|RunMode|Sin|SocketGetStatus|Sqrt|STCalcForce|STCalcTorque|STIsCalib|STIsClosed|STIsIndGun|STIsOpen|StrDigCalc|StrDigCmp|StrFind|StrLen|StrMap|StrMatch|StrMemb|StrOrder|StrPart|StrToByte|StrToVal|Tan|TaskRunMec|TaskRunRob|TasksInSync|TestAndSet|TestDI|TestSignRead|TextGet|TextTabFreeToUse|TextTabGet|Trunc|Type|UIAlphaEntry|UIClientExist|UIDnumEntry|UIDnumTune|UIListView|UIMessageBox|UINumEntry|UINumTune|ValidIO|ValToStr|VectMagn" };

        public RAPIDSupport()
        {
            DicConstructor(res1);
            DicConstructor(res2);
        }
    }
    public class RAPIDConstant : RAPIDToken
    {
        /// <summary>
        /// The three constant groups are kept under separate keys, rapid1 to rapid3, because one
        /// dictionary cannot hold the same key twice.
        /// </summary>
        private string[] res1 = new string[2] { "constant.language.rapid1", "TRUE|FALSE" };
        private string[] res2 = new string[2] { "constant.language.rapid2", "vrot|vlin" };
        private string[] res3 = new string[2] { "constant.language.rapid3", "vmax|fine" };

        public RAPIDConstant()
        {
            DicConstructor(res1);
            DicConstructor(res2);
            DicConstructor(res3);
        }
    }
    public class RAPIDString : RAPIDToken
    {
        /// <summary>
        /// Strings are delimited by a double quote at both ends. These delimiters are public
        /// fields, not dictionary entries.
        /// </summary>
        public string begin = "\"";
        public string end = "\"";
        /// <summary>
        /// The C# literal yields the regex \\. , which matches a backslash together with the
        /// character after it, such as \n inside a string.
        /// </summary>
        private string[] res1 = new string[2] { "constant.character.escape.rapid", "\\\\." };

        public RAPIDString()
        {
            DicConstructor(res1);
        }
    }
    public class RAPIDNumber : RAPIDToken
    {
        /// <summary>
        /// Matches an optional minus sign, digits, an optional fraction and an optional exponent,
        /// between word boundaries. For example, 42, 3.5 and 1.0e-3 match whole. In "3." followed
        /// by a space, the dot is dropped because no word boundary follows it, which leaves 3.
        /// </summary>
        private string[] res1 = new string[2] { "constant.numeric.rapid", "\\b-?\\d+(\\.\\d*)?([eE][+-]?\\d+)?\\b" };
        public RAPIDNumber()
        {
            DicConstructor(res1);
        }
    }
}
