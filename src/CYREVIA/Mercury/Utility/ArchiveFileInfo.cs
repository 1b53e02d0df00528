/*
 * Holds one archived file's metadata and converts it to and from a semicolon-separated line of
 * name, length, compressed length, hash and block size. ToString writes that line and FromString
 * reads it back, so both must keep the same field order. LongFileName is set only by the public
 * constructor and is not written to the line, so it is null after a round trip.
 */
using System;

namespace CYREVIA.Mercury.Utility
{
    public sealed class ArchiveFileInfo
    {
        /// <summary>
        /// Placeholder hash that ToString writes as is until a caller sets Hash.
        /// </summary>
        private string _Hash = "################################";

        /// <summary>
        /// Used only by FromString, which fills the fields directly.
        /// </summary>
        private ArchiveFileInfo() { }

        public ArchiveFileInfo(string pShortFileName, string pFullFileName, long pLength, long pCompressedLength, bool pCompressed, int pBlockSize)
        {
            this._BlockSize = pBlockSize;
            this._Compressed = pCompressed;
            this._LongFileName = pFullFileName;
            this._FileName = pShortFileName;
            this._Length = pLength;
            this._CompressedLength = pCompressedLength;
        }

        string _FileName;
        string _LongFileName;

        public string FileName
        {
            get { return _FileName; }
        }

        public string LongFileName
        {
            get
            {
                return _LongFileName;
            }
        }

        long _Length;

        public long Length
        {
            get { return _Length; }
        }

        long _CompressedLength;
        bool _Compressed;

        public long CompressedLength
        {
            get { return _CompressedLength; }
            set { _CompressedLength = value; }
        }

        public string Hash
        {
            get { return _Hash; }
            set { _Hash = value; }
        }

        int _BlockSize;

        public int BlockSize
        {
            get { return _BlockSize; }
            set { _BlockSize = value; }
        }

        public bool Compressed
        {
            get { return _Compressed; }
            set { _Compressed = value; }
        }

        public override string ToString()
        {
            // Lengths are left-padded to width 10, so 1234 is written as six spaces then 1234;
            // Convert.ToInt64 accepts the leading spaces when reading back.
            return string.Format("{0};{1};{2};{3};{4}", FileName, Length.ToString().PadLeft(10, ' '), CompressedLength.ToString().PadLeft(10, ' '), Hash, BlockSize);
        }

        public static ArchiveFileInfo FromString(string lFatLine)
        {
            ArchiveFileInfo lRet = new ArchiveFileInfo();
            // A line with fewer than five fields throws when indexed below.
            string[] sArray = lFatLine.Split(';');
            lRet._FileName = sArray[0];
            lRet._Length = Convert.ToInt64(sArray[1]);
            lRet._CompressedLength = Convert.ToInt64(sArray[2]);
            lRet._Hash = sArray[3];
            // Compressed is not stored but inferred: a length of 1000 with a compressed length of
            // 400 gives true, and equal values give false.
            lRet._Compressed = !(lRet._Length == lRet._CompressedLength);
            lRet._BlockSize = Convert.ToInt32(sArray[4]);
            return lRet;
        }
    }
}
