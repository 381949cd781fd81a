using System;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Service.Packet
{
    /// <summary>
    /// Defines the packets commands. Some of these are not applicable to manage messages
    /// This enum contains those directives which may or 
    /// may not be part of a package, so it contains Service Control directives also
    /// </summary>
    internal enum PacketCommand : ushort
    {
        /// <summary>
        /// The underlying type is ushort, so every value must fit in 16 bits.
        /// ReceiverReadyForTransferCommand is written with eight hex digits but is 0x000A.
        /// </summary>
        None = 0x0000,

        //** DATA TRANSFER COMMANDS
        //** These used for Receiver sends to sender when receiver is ready to receive a transfer      
        ReceiverReadyForTransferCommand = 0x0000000A,

        //** Service Related control commands
        StartServiceCommand = 0xA001,
        EndServiceCommand = 0xA002,

        //** Package Control
        PackageHeaderPacket = 0xA003,
        PackageTrailerCommand = 0xA004,

        //** File Settings           
        FileHeaderPacket = 0xA005,
        FileTrailerPacket = 0xA006,

        BlockPacket = 0xA007,

        //** Folder Settings
        DirectoryHeaderPacket = 0xA008,
        DirectoryTrailerPacket = 0xA009,

        //** Cancels Receiver Transfer         
        FileSkipCommand = 0xA00A,

        //service control
        StartServiceCommandAcknowledgement = 0xB001,
        /// <summary>
        /// Each acknowledgement is its command plus 0x1000, with the same low byte. For example,
        /// EndServiceCommand 0xA002 pairs with 0xB002, and FileSkipCommand 0xA00A pairs with
        /// 0xB00A.
        /// </summary>
        EndServiceCommandAcknowledgement = 0xB002,

        //** Package Control
        PackageHeaderPacketAcknowledgement = 0xB003,
        PackageTrailerCommandAcknowledgement = 0xB004,

        //** File Settings           
        FileHeaderPacketAcknowledgement = 0xB005,
        FileTrailerPacketAcknowledgement = 0xB006,

        BlockPacketAcknowledgement = 0xB007,

        //** Folder Settings
        DirectoryHeaderPacketAcknowledgement = 0xB008,
        DirectoryTrailerPacketAcknowledgement = 0xB009,

        //** Cancels Receiver Transfer         
        FileSkipCommandAcknowledgement = 0xB00A,

        /// <summary>
        /// Various command codes are defined to request Cancellation of the queue / job at
        /// one / both sides; these different operations cause different actions 
        /// </summary>
        CancelCommand   = 0xF001
    }


    #region ENUM SERVICE TYPE
    /// <summary>
    /// Defines the service operations / direction requested
    /// </summary>
    internal enum ServiceType : ushort
    {
        None            = 0x0000,
        /// <summary>
        /// The service codes are contiguous, 100 through 103, as the trailing decimal comments
        /// show.
        /// </summary>
        HotSpot         = 0x0064,       //100
        Chat            = 0x0065,       //101
        FileTransfer    = 0x0066,       //102
        ScreenShare     = 0x0067        //103
    }
    #endregion


    #region ENUM PACKET FLAGS
    /// <summary>
    /// Defines the packet's info can be extended to binary 
    /// </summary>
    [Flags]
    internal enum PacketFlags : uint
    {
        /// <summary>
        /// FileExists takes bit 0. Each BitN is named by its 1-based position, so BitN = 1 &lt;&lt;
        /// (N - 1); for example, Bit10 = 1 &lt;&lt; 9 = 0x200.
        /// </summary>
        None = 0x00000000,
        
        FileExists = 0x00000001, //skip overwrite

        Bit02 = 0x00000002,
        Bit03 = 0x00000004,
        Bit04 = 0x00000008,
        Bit05 = 0x00000010,
        Bit06 = 0x00000020,
        Bit07 = 0x00000040,
        Bit08 = 0x00000080,
        Bit09 = 0x00000100,
        Bit10 = 0x00000200,
        Bit11 = 0x00000400,
        Bit12 = 0x00000800,
        Bit13 = 0x00001000,
        Bit14 = 0x00002000,
        Bit15 = 0x00004000,
        Bit16 = 0x00008000,
        Bit17 = 0x00010000,
        Bit18 = 0x00020000,
        Bit19 = 0x00040000,
        Bit20 = 0x00080000,
        Bit21 = 0x00100000,
        Bit22 = 0x00200000,
        Bit23 = 0x00400000,
        Bit24 = 0x00800000,
        Bit25 = 0x01000000,
        Bit26 = 0x02000000,
        Bit27 = 0x04000000,
        Bit28 = 0x08000000,
        Bit29 = 0x10000000,
        Bit30 = 0x20000000,
        Bit31 = 0x40000000,
        /// <summary>
        /// 0x80000000 fits only because the underlying type is uint.
        /// </summary>
        Bit32 = 0x80000000,
    }
    #endregion
}
