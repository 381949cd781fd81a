using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Service.Packet
{
  // FileHeaderPacket Class
  // This class provides encapsulation for a FileHeader Packet that is sent
  // to the server.
  // A FileHeader Packet is constructed with at least the total amount
  // of bytes contained within the file, the total amount of blocks included
  // for the file and the file path (which contains the file name.)  This
  // allows the file to be then split up into multiple packets, if necessary,
  // for sending using the TCP/IP protocol.
  internal class FileHeader
  {
    /// <summary>
    /// Fixed part of the payload before the name: 8 (total bytes) + 2 (blocks) + 3 × 8 (times) + 8
    /// (attributes) = 42 bytes. It must match the write order in ToBytes and the read order in
    /// FromBytes.
    /// </summary>
    private const ushort baseSizeOfThisPacket = 42;

    ulong   totalBytesInFile;
    ushort  totalBlocksInFile;
    long    creationTimeInUtc;
    long    lastAccessTimeInUtc;
    long    lastWriteTimeInUtc;
    ulong   fileAttributes;
    string  fileName;

    #region Constructors
    //
    // Packet Constructors
    //

    // FromBytes
    // Used for creation of a FileHeaderPacket from a byte[]
    public FileHeader()
    {
    }

    // Creation
    // Used for creation of an outgoing FileHeaderPacket.
    public FileHeader( ulong totalBytesInFile, ushort totalBlocksInFile, string filePath )
    {
      // Set member vars
      this.totalBytesInFile = totalBytesInFile;
      this.totalBlocksInFile = totalBlocksInFile;

      // Set times
      creationTimeInUtc = System.IO.File.GetCreationTimeUtc( filePath ).ToBinary();
      // ToBinary keeps the DateTimeKind. The getters' FromBinary then restores these as UTC
      // values.
      lastAccessTimeInUtc = System.IO.File.GetLastAccessTimeUtc( filePath ).ToBinary();
      lastWriteTimeInUtc = System.IO.File.GetLastWriteTimeUtc( filePath ).ToBinary();

      // Set attributes
      fileAttributes = (ulong) System.IO.File.GetAttributes( filePath );

      // Get File Name from path
      fileName = Path.GetFileName( filePath );
    }
    #endregion Constructors

    #region Properties
    //
    // Properties
    //

    public uint TotalBlocksInFile { get { return totalBlocksInFile; } }
    public ulong TotalBytesInFile { get { return totalBytesInFile; } }
    /// <summary>
    /// The 64-bit wire value is cast back to the FileAttributes enum unchanged.
    /// </summary>
    public System.IO.FileAttributes Attributes { get { return (System.IO.FileAttributes) fileAttributes; } }
    public System.DateTime CreationTimeInUtc { get { return System.DateTime.FromBinary( creationTimeInUtc ); } }
    public System.DateTime LastAccessTimeInUtc { get { return System.DateTime.FromBinary( lastAccessTimeInUtc ); } }
    public System.DateTime LastWriteTimeInUtc { get { return System.DateTime.FromBinary( lastWriteTimeInUtc ); } }
    public string FileName { get { return fileName; } }

    #endregion Properties

    #region Public Methods
    //
    // Public methods
    //
    public bool FromBytes( CommandHeader ch, byte[] packet )
    {
      // Early out check - no sense in parsing bad data
      // Look at command
      if( ch.Command != PacketCommand.FileHeaderPacket )
      {
        return false;
      }

      // Check against invalid data
      if( packet.Length < baseSizeOfThisPacket )
      {
        return false;
      }

      // Check version
      if( ch.Version != CommandHeader.CurrentVersion )
      {
        // different packet version than this class
        // can handle.
        return false;
      }

      // Expected file path length
      int fileNameLengthInBytes = ch.SizeOfNextPacket - baseSizeOfThisPacket;
      // The name length is the header's payload size minus the fixed 42 bytes. For example, a size
      // of 50 gives an 8-byte name. It must not run past the bytes actually received, or the read
      // would come up short.
      if( fileNameLengthInBytes < 0 || fileNameLengthInBytes > packet.Length - baseSizeOfThisPacket )
      {
        return false;
      }

      // Fields are read into locals first, so the members change only after the name check passes.
      ulong tbif;
      ushort tbiblif;
      long ctiu, latiu, lwtiu;
      ulong fa;

      // Read in data using binary reader/writer
      using( System.IO.MemoryStream ms = new System.IO.MemoryStream( packet ) )
      {
        using( System.IO.BinaryReader br = new System.IO.BinaryReader( ms ) )
        {
          tbif = br.ReadUInt64();
          tbiblif = br.ReadUInt16();
          ctiu = br.ReadInt64();
          latiu = br.ReadInt64();
          lwtiu = br.ReadInt64();
          fa = br.ReadUInt64();

          // The reader now sits at offset 42, right after the fixed fields. The name is the UTF-8
          // bytes that ToBytes wrote, with no length prefix.
          fileName = System.Text.Encoding.UTF8.GetString( br.ReadBytes( fileNameLengthInBytes ) );
        }
      }

      // File name must be a plain name without any directory part
      if( !IsPlainFileName( fileName ) )
      {
        // fileName was already overwritten by the read, so it is cleared. The other members keep
        // their earlier values on this failure path.
        fileName = null;
        return false;
      }

      // Member vars
      totalBytesInFile = tbif;
      totalBlocksInFile = tbiblif;

      creationTimeInUtc = ctiu;
      lastAccessTimeInUtc = latiu;
      lastWriteTimeInUtc = lwtiu;
      fileAttributes = fa;

      // success
      return true;
    }

    public byte[] ToBytes()
    {
      // Convert file name
      byte[] fileNameBytes = System.Text.Encoding.UTF8.GetBytes( this.FileName );

      // Create base bytes
      byte[] basePacket = new byte[ baseSizeOfThisPacket + fileNameBytes.Length ];

      // Write data using binary reader/writer
      using( System.IO.MemoryStream ms = new System.IO.MemoryStream( basePacket ) )
      {
        using( System.IO.BinaryWriter bw = new System.IO.BinaryWriter( ms ) )
        {
          bw.Write( totalBytesInFile );
          bw.Write( totalBlocksInFile );
          bw.Write( creationTimeInUtc );
          bw.Write( lastAccessTimeInUtc );
          bw.Write( lastWriteTimeInUtc );
          bw.Write( fileAttributes );
          bw.Write( fileNameBytes );
        }
      }

      // Convert command
      CommandHeader ch = new CommandHeader( PacketCommand.FileHeaderPacket, 
                                            PacketFlags.None,
                                            basePacket.Length ); 
      // The header carries the payload length. FromBytes subtracts 42 from it to find the name
      // length.
      byte[] chBytes = ch.ToBytes();

      // Copy command bytes to final bytes (get final size)
      byte[] outgoingBytes = new byte[ chBytes.Length + basePacket.Length ];
      // The command header always comes first, followed by the payload.
      chBytes.CopyTo( outgoingBytes, 0 );
      basePacket.CopyTo( outgoingBytes, chBytes.Length );

      // Return final bytes
      return outgoingBytes;
    }

    public override string ToString()
    {
      return string.Format( "FileHeaderPacket -- TotalBytesInFile = {0}  TotalBlocksInFile = {1}  FileName = {2}  Creation: {3}  LastAccess: {4}  LastWrite: {5}", TotalBytesInFile, TotalBlocksInFile, FileName, CreationTimeInUtc, LastAccessTimeInUtc, LastWriteTimeInUtc );
    }
    #endregion Public Methods

    private static bool IsPlainFileName( string name )
    {
      // This rejects any character that is not allowed in a file name, including directory
      // separators. A received name therefore cannot point into another folder.
      if( name.IndexOfAny( Path.GetInvalidFileNameChars() ) >= 0 )
      {
        return false;
      }
      // "." and ".." pass the character test but refer to directories, not files.
      return name != "." && name != "..";
    }
  }   // end - FileHeaderPacket Class 


  // DirectoryHeaderPacket Class
  // This class provides encapsulation for a DirectoryHeader Packet that is sent
  // to the server.
  // A DirectoryHeader Packet provides the Relative Directory
  internal class DirectoryHeader
  {
    private const ushort baseSizeOfThisPacket = 0;

    string            relativeDirPath;
    DirectoryTrailer  directoryTrailer;

    #region Constructors
    //
    // Packet Constructors
    //

    // FromBytes
    // Used for creation of a DirectoryHeaderPacket from a byte[]
    public DirectoryHeader()
    {
      // The receive-side constructor still creates a trailer, so Trailer is never null after it.
      directoryTrailer = new DirectoryTrailer();
    }

    // Creation
    // Used for creation of an outgoing DirectoryHeaderPacket.
    public DirectoryHeader( string absoluteDirPath, string relativeDirPath )
    {
      this.relativeDirPath = relativeDirPath;
      // The trailer gets both paths. The header itself sends only the relative one.
      directoryTrailer = new DirectoryTrailer( absoluteDirPath, relativeDirPath );
    }
    #endregion Constructors

    #region Properties
    //
    // Properties
    //

    // This is the relative directory.
    public string Directory { get { return relativeDirPath; } }
    public DirectoryTrailer Trailer { get { return directoryTrailer; } }

    #endregion Properties

    #region Public Methods
    //
    // Public methods
    //
    public bool FromBytes( CommandHeader ch, byte[] packet )
    {
      // Early out check - no sense in parsing bad data
      // Look at command
      if( ch.Command != PacketCommand.DirectoryHeaderPacket )
      {
        return false;
      }

      // Check against invalid data
      if( packet.Length < baseSizeOfThisPacket )
      {
        return false;
      }

      // Check version
      if( ch.Version != CommandHeader.CurrentVersion )
      {
        // different packet version than this class
        // can handle.
        return false;
      }

      // Expected directory path length
      int relativeDirPathLengthInChars = ch.SizeOfNextPacket / 2;
      // The header size is a byte count written as two bytes per character by ToBytes, so it is
      // halved to get the character count. It must not run past the bytes actually received.
      if( relativeDirPathLengthInChars < 0 || relativeDirPathLengthInChars > packet.Length / 2 )
      {
        return false;
      }

      char[] tmp;
      // Read in data using binary reader/writer
      using( System.IO.MemoryStream ms = new System.IO.MemoryStream( packet ) )
      {
        using( System.IO.BinaryReader br = new System.IO.BinaryReader( ms, Encoding.Unicode ) )
        {
          // ReadChars decodes two bytes per character (UTF-16), the encoding the writer in
          // ToBytes uses.
          tmp = br.ReadChars( relativeDirPathLengthInChars );
        }
      }

      StringBuilder sb = new StringBuilder();
      sb.Append( tmp );
      string path = sb.ToString();

      // Directory must stay relative
      if( !IsRelativeDirPath( path ) )
      {
        return false;
      }
      // The member is set only after the path passes the relative-path check. On failure the
      // previous value stays.
      relativeDirPath = path;

      // success
      return true;
    }

    public byte[] ToBytes()
    {
      // Convert directory path
      char[] relativeDirPathChars = new char[ relativeDirPath.Length ];
      // The string is copied into a char array so BinaryWriter writes raw characters with no
      // length prefix.
      relativeDirPath.CopyTo( 0, relativeDirPathChars, 0, relativeDirPath.Length );

      // Create base bytes
      byte[] basePacket = new byte[ relativeDirPathChars.Length * 2 ];

      // Write data using binary reader/writer
      using( System.IO.MemoryStream ms = new System.IO.MemoryStream( basePacket ) )
      {
        // The stream wraps a fixed-size array, so the writer cannot grow it past length × 2 bytes.
        using( System.IO.BinaryWriter bw = new System.IO.BinaryWriter( ms, Encoding.Unicode ) )
        {
          bw.Write( relativeDirPathChars );
        }
      }

      // Convert command
      CommandHeader ch = new CommandHeader( PacketCommand.DirectoryHeaderPacket, 
                                            PacketFlags.None,
                                            basePacket.Length ); 
      byte[] chBytes = ch.ToBytes();

      // Copy command bytes to final bytes (get final size)
      byte[] outgoingBytes = new byte[ chBytes.Length + basePacket.Length ];
      chBytes.CopyTo( outgoingBytes, 0 );
      basePacket.CopyTo( outgoingBytes, chBytes.Length );

      // Return final bytes
      return outgoingBytes;
    }

    public override string ToString()
    {
      return string.Format( "DirectoryHeaderPacket -- Directory = {0}", Directory );
    }
    #endregion Public Methods

    private static bool IsRelativeDirPath( string path )
    {
      if( path.IndexOfAny( Path.GetInvalidPathChars() ) >= 0 )
      {
        return false;
      }
      // A relative path has an empty root. Any root, a leading separator as well as a drive or
      // UNC root such as "C:\", is rejected.
      if( Path.GetPathRoot( path ).Length > 0 )
      {
        return false;
      }
      // Both separator characters are split on, so "a/../b" and "a\..\b" are caught alike.
      foreach( string segment in path.Split( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar ) )
      {
        // A ".." segment could climb out of the receiving base folder, so any such segment rejects
        // the whole path.
        if( segment == ".." )
        {
          return false;
        }
      }
      return true;
    }
  }   // end - DirectoryHeaderPacket Class 
}
