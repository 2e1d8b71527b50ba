/*
 * Reads and writes a tab-separated text format of focal laws. LawFile.OpenLawFile reads a header
 * line holding version text, a law count and an optional channel count, then has each FocalLaw
 * read one parameter line, whose column layout depends on the version, followed by NumElements
 * lines that Delay.LoadLaw turns into per-element values. Saving mirrors this order: the header,
 * then each law's parameter line followed by its delay lines. All readers and writers share one
 * stream, so line order alone ties each delay line to its law.
 */
using SYTAREX;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static TelmeTra.FocalLaw;

namespace TelmeTra
{
    public class Delay
    {
        private int _element;
        private Int32 _channelGain;
        private Int32 _txDelay;
        private Int32 _rxDelay;
        private Int32 _voltage;
        private Int32 _pulseWidth;
       
        public int TxDelay
        {
            get
            {
                return _txDelay;
            }

            set
            {
                _txDelay = value;
            }
        }

        public int RxDelay
        {
            get
            {
                return _rxDelay;
            }

            set
            {
                _rxDelay = value;
            }
        }

        public int Voltage
        {
            get
            {
                return _voltage;
            }

            set
            {
                _voltage = value;
            }
        }

        public int ChannelGain
        {
            get
            {
                return _channelGain;
            }

            set
            {
                _channelGain = value;
            }
        }


        public int PulseWidth
        {
            get
            {
                return _pulseWidth;
            }

            set
            {
                _pulseWidth = value;
            }
        }

        public int Element
        {
            get
            {
                return _element;
            }

            set
            {
                _element = value;
            }
        }

        /// <summary>
        /// Consumes exactly one line; a null or empty line returns with every field unchanged (zero
        /// for a new Delay). Columns 0 to 5 map to element, gain, transmit delay, receive delay,
        /// voltage and pulse width; fewer than six columns throws an index exception and extra
        /// columns are ignored.
        /// </summary>
        internal void LoadLaw(StreamReader stream)
        {
            string line = stream.ReadLine();
            if (string.IsNullOrEmpty(line))
                return;
            String[] words = line.Split('\t');

            _element = words[0].ToInt();
            _channelGain = words[1].ToInt();
            _txDelay = words[2].ToInt();
            _rxDelay = words[3].ToInt();
            _voltage = words[4].ToInt();
            _pulseWidth = words[5].ToInt();
        }

        internal void SaveLaw(StreamWriter stream, LawFileVersion version)
        {
            // The separator is a space then a tab while the loaders split on tab alone, so every
            // column except the last comes back with a trailing space before ToInt sees it, e.g.
            // "3 \t12" splits into "3 " and "12".
            const string tab = " \t";


            String line = String.Join(tab,
                    _element,
                    _channelGain,
                    _txDelay,
                    _rxDelay,
                    _voltage,
                    _pulseWidth);
            stream.WriteLine(line);

        }
    }

    public class FocalLaw : List<Delay>
    {

        private Int32 _numElements;
        private Int32 _frequency;
        private Int32 _cycles;
        private Int32 _sumGain;
        private Int32 _mode;
        private Int32 _filter;
        private float _angle;
        private Int32 _beamSkew;
        private Int32 _probeSkew;
        private Int32 _txFirstElement;
        private Int32 _rxFirstElement;
        private Int32 _exitX;
        private Int32 _exitY;
        private Int32 _globalDelay;
        private Int32 _focalDepth;
        private Int32 _pieceVelocity;
        private Int32 _indexOffset;

        public int NumElements
        {
            get
            {
                return _numElements;
            }

            set
            {
                _numElements = value;
            }
        }

        public int Frequency
        {
            get
            {
                return _frequency;
            }

            set
            {
                _frequency = value;
            }
        }

        public int Cycles
        {
            get
            {
                return _cycles;
            }

            set
            {
                _cycles = value;
            }
        }

        public int SumGain
        {
            get
            {
                return _sumGain;
            }

            set
            {
                _sumGain = value;
            }
        }

        public int Mode
        {
            get
            {
                return _mode;
            }

            set
            {
                _mode = value;
            }
        }

        /// <summary>
        /// Holds the file value divided by ten, so a column of 125 reads as 12.5; saving multiplies
        /// back by ten.
        /// </summary>
        public float RAngle
        {
            get
            {
                return _angle;
            }

            set
            {
                _angle = value;
            }
        }

        public int BeamSkew
        {
            get
            {
                return _beamSkew;
            }

            set
            {
                _beamSkew = value;
            }
        }

        public int ProbeSkew
        {
            get
            {
                return _probeSkew;
            }

            set
            {
                _probeSkew = value;
            }
        }

        /// <summary>
        /// StartElement and TXFirstElement share _txFirstElement, so setting one changes the other.
        /// </summary>
        public int StartElement
        {
            get
            {
                return _txFirstElement;
            }

            set
            {
                _txFirstElement = value;
            }
        }

        public int TXFirstElement
        {
            get
            {
                return _txFirstElement;
            }

            set
            {
                _txFirstElement = value;
            }
        }

        public int RXFirstElement
        {
            get
            {
                return _rxFirstElement;
            }

            set
            {
                _rxFirstElement = value;
            }
        }

        public int ExitX
        {
            get
            {
                return _exitX;
            }

            set
            {
                _exitX = value;
            }
        }

        public int ExitY
        {
            get
            {
                return _exitY;
            }

            set
            {
                _exitY = value;
            }
        }

        public int GlobalDelay
        {
            get
            {
                return _globalDelay;
            }

            set
            {
                _globalDelay = value;
            }
        }

        public int FocalDepth
        {
            get
            {
                return _focalDepth;
            }

            set
            {
                _focalDepth = value;
            }
        }

        public int PieceVelocity
        {
            get
            {
                return _pieceVelocity;
            }

            set
            {
                _pieceVelocity = value;
            }
        }

        public int Filter
        {
            get
            {
                return _filter;
            }

            set
            {
                _filter = value;
            }
        }

        public int IndexOffset
        {
            get
            {
                return _indexOffset;
            }

            set
            {
                _indexOffset = value;
            }
        }


        /// <summary>
        /// Reads one parameter line and then NumElements delay lines from the same stream. An empty
        /// or null parameter line returns before any delays are read, leaving fields and list
        /// unchanged.
        /// </summary>
        internal void LoadLaw(StreamReader stream, LawFileVersion version)
        {
            String line = stream.ReadLine();
            if (string.IsNullOrEmpty(line))
                return;
            String[] words = line.Split('\t');

            switch(version)
            {
                // V5 uses columns 0 to 14 with probe skew at column 7 and exit Y at column 11;
                // beam skew and index offset are not in this layout and keep their previous
                // values.
                case LawFileVersion.V5: // V5.0
                    _numElements = words[0].ToInt();
                    _frequency = words[1].ToInt();
                    _cycles = words[2].ToInt();
                    _sumGain = words[3].ToInt();
                    _mode = words[4].ToInt();
                    _filter = words[5].ToInt();
                    _angle = words[6].ToFloat() / 10.0f;
                    _probeSkew = words[7].ToInt();
                    _txFirstElement = words[8].ToInt();
                    _rxFirstElement = words[9].ToInt();
                    _exitX = words[10].ToInt();
                    _exitY = words[11].ToInt();
                    _globalDelay = words[12].ToInt();
                    _focalDepth = words[13].ToInt();
                    _pieceVelocity = words[14].ToInt();
                    break;

                // V5.2 needs at least 16 columns: it drops exit Y (which keeps its previous
                // value), puts index offset at column 10, and moves probe skew and beam skew to
                // the end.
                case LawFileVersion.V5_2: // V5.2
                    _numElements = words[0].ToInt();
                    _frequency = words[1].ToInt();
                    _cycles = words[2].ToInt();
                    _sumGain = words[3].ToInt();
                    _mode = words[4].ToInt();
                    _filter = words[5].ToInt();
                    _angle = words[6].ToFloat() / 10.0f;
                    _txFirstElement = words[7].ToInt();
                    _rxFirstElement = words[8].ToInt();
                    _exitX = words[9].ToInt();
                    _indexOffset = words[10].ToInt();
                    _globalDelay = words[11].ToInt();
                    _focalDepth = words[12].ToInt();
                    _pieceVelocity = words[13].ToInt();
                    // Assigned out of column order: column 15 is beam skew and column 14 is probe
                    // skew, matching the order SaveLaw writes them.
                    _beamSkew = words[15].ToInt();
                    _probeSkew = words[14].ToInt();
                    break;

                // The parameter line has already been consumed when this throws, and no delay
                // lines are read.
                default:
                    throw new ArgumentException("Invalid law version:" + version.ToString());
            }

            // The loop count comes from the parameter line, not from the list, and delays are
            // appended after any already present; a zero or negative count reads no delay lines.
            for (int i = 0; i < _numElements; i++)
            {
                Delay delay = new Delay();
                delay.LoadLaw(stream);
                Add(delay);
            }

        }

        /// <summary>
        /// Writes _numElements rather than Count, so NumElements must equal the number of delays
        /// held for the file to read back with each delay line under the right law.
        /// </summary>
        internal void SaveLaw(StreamWriter stream, LawFileVersion version)
        {
            const string tab = " \t";
            String line;

            switch (version)
            {
                case LawFileVersion.V5: // V5.0
                    // The angle goes back to tenths by rounding to the nearest tenth, so 12.5
                    // saves as 125.
                    line = String.Join(tab,
                    _numElements,
                    _frequency,
                    _cycles,
                    _sumGain,
                    _mode,
                    _filter,
                    (int)Math.Round(_angle * 10.0),
                    _probeSkew,
                    _txFirstElement,
                    _rxFirstElement,                    
                    _exitX,
                    _exitY,
                    _globalDelay,
                    _focalDepth,
                    _pieceVelocity);
                    break;
                // Column order matches the V5.2 branch of LoadLaw position for position, so a
                // saved law loads back into the same fields; exit Y is not written.
                case LawFileVersion.V5_2: // V5.2
                    line = String.Join(tab,
                    _numElements,
                    _frequency,
                    _cycles,
                    _sumGain,
                    _mode,
                    _filter,
                    (int)Math.Round(_angle * 10.0),
                    _txFirstElement,
                    _rxFirstElement,
                    _exitX,
                    _indexOffset,
                    _globalDelay,
                    _focalDepth,
                    _pieceVelocity,
                    _probeSkew,
                    _beamSkew);
                    break;
                default:
                    throw new ArgumentException("Invalid Law File Version:" + version.ToString());
            }
            stream.WriteLine(line);

            // Delays are written in list order after the parameter line, which is the order
            // LoadLaw reads them back.
            foreach(Delay d in this)
            {
                d.SaveLaw(stream, version);
            }
        }


       

    }


    /// <summary>
    /// A list of focal laws plus the file header's version and channel count.
    /// </summary>
    public class LawFile : List<FocalLaw>
    {
        private LawFileVersion _version;
        private int _maxChannels;

        public LawFileVersion Version
        {
            get
            {
                return _version;
            }

            set
            {
                _version = value;
            }
        }

        /// <summary>
        /// This text heads the saved file, and it begins with the prefixes OpenLawFile tests, so a
        /// file saved as V5 or V5.2 is recognised when reopened without an explicit version;
        /// "Unknown" is not recognised and makes that open throw.
        /// </summary>
        public string VersionString
        {
            get
            {
                switch (_version)
                {
                    case LawFileVersion.V5:
                        return "V5.0";
                    case LawFileVersion.V5_2:
                        return "V5.2";

                    default:
                        return "Unknown";
                }
            }
        }

        /// <summary>
        /// Counts the laws held now, which can differ from the count read from a header.
        /// </summary>
        public int NumLaws
        {
            get
            {
                return this.Count;
            }
        }

        public int MaxChannels
        {
            get
            {
                return _maxChannels;
            }

            set
            {
                _maxChannels = value;
            }
        }

        /// <summary>
        /// Laws are appended to whatever the list already holds. An explicit version skips header
        /// detection and is used for every law, whatever the header text says.
        /// </summary>
        public void OpenLawFile(string FileSpec, LawFileVersion version = LawFileVersion.Unknown)
        {
            StreamReader stream = File.OpenText(FileSpec);
            // An empty file makes ReadLine return null and this call throw; a header with fewer
            // than two tab-separated columns throws when the law count is read.
            string[] textVersion = stream.ReadLine().Split('\t');
            String textVer = textVersion[0];
            if (version == LawFileVersion.Unknown)  // No version given, try to determine from Text version
            {
                if (textVer.StartsWith("V5.0"))
                {
                    version = LawFileVersion.V5;
                }
                else if (textVer.StartsWith("V5.2"))
                {
                    version = LawFileVersion.V5_2;
                }
                else
                {
                    throw new ApplicationException("Unknown law version:" + _version.ToString());
                }
            }
            _version = version;

            int numLaws = textVersion[1].ToInt();
            // The channel count is taken only from a third header column; without it MaxChannels
            // keeps its previous value. SaveLawFile writes no such column, so the value is not
            // kept through a save and reopen.
            if (textVersion.Length > 2)
            {
                _maxChannels = textVersion[2].ToInt();
            }

            // If the file ends early, ReadLine returns null, LoadLaw returns at once, and the
            // remaining laws are still added with no delays.
            for (int l = 0; l < numLaws; l++)
            {
                FocalLaw law = new FocalLaw();
                law.LoadLaw(stream, _version);
                this.Add(law);
            }

            stream.Close();
        }
        /// <summary>
        /// The header's version text comes from Version, while the laws use the version argument,
        /// so both must agree for the file to load back. An existing file is replaced only when
        /// Overwrite is true.
        /// </summary>
        public void SaveLawFile(string FileSpec, LawFileVersion version, bool Overwrite = true)
        {
            // FileMode.Create truncates an existing file, while CreateNew throws an IOException if
            // the file already exists; FileShare.Read lets other readers open the file while it is
            // written.
            StreamWriter stream = new StreamWriter(new FileStream(FileSpec, Overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write, FileShare.Read));
            // The header is written as "V5.0 \t3" for three laws in version V5; the trailing space
            // still passes the StartsWith test, and the count is Count rather than any stored
            // value.
            stream.WriteLine("{0} \t{1}", VersionString, this.Count);
            foreach (FocalLaw law in this)
            {
                law.SaveLaw(stream, version);
            }

            stream.Flush();
            stream.Close();
        }
    }
}
