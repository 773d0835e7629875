using System.Collections.Generic;

namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DataModel
{
    /// <summary>
    /// CIM用IOM(IOM2用)情報クラス
    /// </summary>
    public class IOM2Address
    {
        /// <summary>
        /// IOM(IOM2用)情報クラス
        /// </summary>
        public IOM2Address()
        {
            this.ModuleType = string.Empty;
            this.NodeNumber = 0;
            this.UnitNumber = 0;
            this.SlotNumber = 0;
        }

        /// <summary>
        /// IOM(IOM2用)情報クラス
        /// </summary>
        /// <param name="moduleType">モジュール名</param>
        /// <param name="nodeNumber">Nodeナンバー(1～64)</param>
        /// <param name="unitNumber">IOマネージャ(1～4）</param>
        /// <param name="slotNumber">HHMM(00～20)</param>
        public IOM2Address(string moduleType, int nodeNumber, int unitNumber, int slotNumber)
        {
            this.ModuleType = moduleType;
            this.NodeNumber = nodeNumber;
            this.UnitNumber = unitNumber;
            this.SlotNumber = slotNumber;
        }

        /// <summary>
        /// モジュール名
        /// </summary>
        public string ModuleType { get; set; }

        /// <summary>
        /// Nodeナンバー(1～64)
        /// </summary>
        public int NodeNumber { get; set; }

        /// <summary>
        /// IOマネージャ(1～4）
        /// </summary>
        public int UnitNumber { get; set; }

        /// <summary>
        /// HHMM(00～20)
        /// </summary>
        public int SlotNumber { get; set; }
    }

    /// <summary>
    /// CIM用IOM情報クラス
    /// </summary>
    public class IOMAddress
    {
        /// <summary>
        /// IOM情報クラス
        /// </summary>
        public IOMAddress()
        {
            this.ModuleType = string.Empty;
            this.NodeNumber = 0;
            this.SlotNumber = 0;
            this.UnitNumber = 0;
        }

        /// <summary>
        /// IOM情報クラス
        /// </summary>
        /// <param name="moduleType">モジュール名</param>
        /// <param name="nodeNumber">Nodeナンバー(1～64)</param>
        /// <param name="slotNumber">機器位置(1～8)</param>
        public IOMAddress(string moduleType, int nodeNumber, int slotNumber)
        {
            this.ModuleType = moduleType;
            this.NodeNumber = nodeNumber;
            this.UnitNumber = 0;
            this.SlotNumber = slotNumber;            
        }

        /// <summary>
        /// IOM情報クラス
        /// </summary>
        /// <param name="moduleType">モジュール名</param>
        /// <param name="nodeNumber">Nodeナンバー(1～64)</param>
        /// <param name="unitNumber">IOマネージャ(1～4)</param>
        /// <param name="slotNumber">機器位置(1～21)</param>
        public IOMAddress(string moduleType, int nodeNumber,  int unitNumber,int slotNumber)
        {
            this.ModuleType = moduleType;
            this.NodeNumber = nodeNumber;
            this.UnitNumber = unitNumber;
            this.SlotNumber = slotNumber;
        }
        
        /// <summary>
        /// モジュール名
        /// </summary>
        public string ModuleType { get; set; }
        /// <summary>
        /// Nodeナンバー(1～64)
        /// </summary>
        public int NodeNumber { get; set; }
        /// <summary>
        /// 機器位置(1～8)
        /// </summary>
        public int SlotNumber { get; set; }
        /// <summary>
        /// IOマネージャ(1～4)
        /// </summary>
        public int UnitNumber { get; set; }
    }

    /// <summary>
    /// CIM用NIU情報クラス
    /// </summary>
    public class NIUAddressVP
    {
        /// <summary>
        /// NIU情報クラス
        /// </summary>
        public NIUAddressVP()
        {
            // Position is an empty string, not null, until it is set to L, R or S.
            this.ModuleType = string.Empty;
            this.NodeNumber = 0;
            this.Position = string.Empty;
        }

        /// <summary>
        /// NIU情報クラス
        /// </summary>
        /// <param name="moduleType">モジュール名</param>
        /// <param name="nodeNumber">Nodeナンバー(1～64)</param>
        /// <param name="position">Position(L/R/S)</param>
        public NIUAddressVP(string moduleType, int nodeNumber, string position)
        {
            this.ModuleType = moduleType;
            this.NodeNumber = nodeNumber;
            this.Position = position;
        }

        /// <summary>
        /// モジュール名
        /// </summary>
        public string ModuleType { get; set; }
        /// <summary>
        /// Nodeナンバー(1～64)
        /// </summary>
        public int NodeNumber { get; set; }
        /// <summary>
        /// Position
        /// </summary>
        public string Position { get; set; }
    }

    /// <summary>
    /// CIM用モジュール情報クラス
    /// </summary>
    public class VPModuleAddress
    {
        /// <summary>
        /// モジュール情報クラス
        /// </summary>
        public VPModuleAddress()
        {
            this.IOMList = new List<IOMAddress>();
            this.IOM2List = new List<IOM2Address>();
            this.NIUList = new List<NIUAddressVP>();
        }

        /// <summary>
        /// IOM情報クラス
        /// </summary>
        public List<IOMAddress> IOMList { get; private set; }

        /// <summary>
        /// IOM2情報クラス
        /// </summary>
        public List<IOM2Address> IOM2List { get; private set; }

        /// <summary>
        /// NIU情報クラス
        /// </summary>
        public List<NIUAddressVP> NIUList { get; private set; }
    }
}
