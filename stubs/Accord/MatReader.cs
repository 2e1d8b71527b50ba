// Stand-in for Accord.IO.MatReader (Accord.NET): reads the variables of a MATLAB MAT file (level 5,
// little-endian, plain or compressed elements) as ZennoRia Modules/OnScale/OnScaleLoadNDTData.cs reads
// them: the variable names, and real double or single matrices as double[,] or float[,]. Other
// classes (cell, struct, char, sparse, integer, complex, more than 2 dimensions) and the HDF5-based
// version 7.3 files are not read here.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Accord.IO
{
    /// <summary>One variable of a MAT file; Value decodes it when first asked for.</summary>
    public class MatNode
    {
        readonly byte[] buffer;
        readonly int dataPosition;
        readonly int arrayClass;
        readonly bool complex;
        readonly int[] dimensions;
        object value;

        internal MatNode(string name, byte[] buffer, int arrayClass, bool complex, int[] dimensions, int dataPosition)
        {
            Name = name;
            this.buffer = buffer;
            this.arrayClass = arrayClass;
            this.complex = complex;
            this.dimensions = dimensions;
            this.dataPosition = dataPosition;
        }

        public string Name { get; }

        /// <summary>The variable: double[,] for a double matrix, float[,] for a single matrix.</summary>
        public object Value => value ?? (value = Decode());

        const int mxDOUBLE_CLASS = 6, mxSINGLE_CLASS = 7;

        object Decode()
        {
            if ((arrayClass != mxDOUBLE_CLASS && arrayClass != mxSINGLE_CLASS) || complex || dimensions.Length != 2)
                throw new NotSupportedException($"MAT variable '{Name}': only real 2-D double or single matrices can be read here (class {arrayClass}, {dimensions.Length} dimensions{(complex ? ", complex" : "")}).");
            int rows = dimensions[0], cols = dimensions[1];
            var real = MatReader.ReadElement(buffer, dataPosition);
            int width = MatReader.TypeSize(real.Type);
            if (real.Size / width != rows * cols)
                throw new FormatException($"MAT variable '{Name}': {real.Size / width} values for a {rows}x{cols} matrix.");
            // MATLAB stores a matrix column by column.
            if (arrayClass == mxDOUBLE_CLASS)
            {
                var result = new double[rows, cols];
                for (int k = 0; k < rows * cols; k++)
                    result[k % rows, k / rows] = MatReader.ReadNumber(buffer, real.Type, real.Start + k * width);
                return result;
            }
            else
            {
                var result = new float[rows, cols];
                for (int k = 0; k < rows * cols; k++)
                    result[k % rows, k / rows] = (float)MatReader.ReadNumber(buffer, real.Type, real.Start + k * width);
                return result;
            }
        }
    }

    /// <summary>
    /// Reads a MAT (level 5) file whole on construction; Read decodes one variable by name.
    /// </summary>
    public class MatReader : IDisposable
    {
        const int HeaderLength = 128;
        const int miINT8 = 1, miUINT8 = 2, miINT16 = 3, miUINT16 = 4, miINT32 = 5, miUINT32 = 6,
            miSINGLE = 7, miDOUBLE = 9, miINT64 = 12, miUINT64 = 13, miMATRIX = 14, miCOMPRESSED = 15;

        public MatReader(string fileName) : this(File.ReadAllBytes(fileName)) { }

        public MatReader(byte[] data)
        {
            if (data.Length < HeaderLength)
                throw new FormatException("Not a MAT file: shorter than its 128-byte header.");
            if (data[126] != (byte)'I' || data[127] != (byte)'M')
                throw new NotSupportedException("Only little-endian MAT files can be read here.");
            if (BitConverter.ToUInt16(data, 124) != 0x0100)
                throw new NotSupportedException("Only level 5 MAT files can be read here (not version 7.3).");

            Fields = new Dictionary<string, MatNode>();
            int position = HeaderLength;
            while (position + 8 <= data.Length)
            {
                var element = ReadElement(data, position);
                if (element.Type == miCOMPRESSED)
                {
                    byte[] inflated = Inflate(data, element.Start, element.Size);
                    AddVariable(inflated, ReadElement(inflated, 0));
                    // A compressed element is not padded.
                    position = element.Start + element.Size;
                }
                else
                {
                    AddVariable(data, element);
                    position = element.Next;
                }
            }
        }

        /// <summary>The variables of the file by name.</summary>
        public Dictionary<string, MatNode> Fields { get; private set; }

        /// <summary>The value of the variable with this name (see MatNode.Value).</summary>
        public object Read(string name) => Fields[name].Value;

        public void Dispose()
        {
            Fields = null;
        }

        void AddVariable(byte[] buffer, Element element)
        {
            if (element.Type != miMATRIX || element.Size == 0)
                return;
            var flags = ReadElement(buffer, element.Start);
            uint flagWord = BitConverter.ToUInt32(buffer, flags.Start);
            var dims = ReadElement(buffer, flags.Next);
            var dimensions = new int[dims.Size / 4];
            for (int i = 0; i < dimensions.Length; i++)
                dimensions[i] = BitConverter.ToInt32(buffer, dims.Start + 4 * i);
            var name = ReadElement(buffer, dims.Next);
            string variableName = Encoding.ASCII.GetString(buffer, name.Start, name.Size);
            Fields[variableName] = new MatNode(variableName, buffer, (int)(flagWord & 0xFF), (flagWord & 0x0800) != 0, dimensions, name.Next);
        }

        static byte[] Inflate(byte[] data, int start, int size)
        {
            // A zlib stream: 2 header bytes, the deflate data, then a checksum.
            using (var input = new MemoryStream(data, start + 2, size - 2))
            using (var deflate = new DeflateStream(input, CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                deflate.CopyTo(output);
                return output.ToArray();
            }
        }

        internal struct Element
        {
            public int Type, Size, Start, Next;
        }

        /// <summary>Reads the tag of the data element at position (normal or small element format).</summary>
        internal static Element ReadElement(byte[] buffer, int position)
        {
            uint word = BitConverter.ToUInt32(buffer, position);
            if ((word >> 16) != 0)
                // Small element: type and size share one word, up to 4 bytes of data follow.
                return new Element { Type = (int)(word & 0xFFFF), Size = (int)(word >> 16), Start = position + 4, Next = position + 8 };
            int size = BitConverter.ToInt32(buffer, position + 4);
            return new Element { Type = (int)word, Size = size, Start = position + 8, Next = position + 8 + (size + 7) / 8 * 8 };
        }

        internal static int TypeSize(int type)
        {
            switch (type)
            {
                case miINT8: case miUINT8: return 1;
                case miINT16: case miUINT16: return 2;
                case miINT32: case miUINT32: case miSINGLE: return 4;
                case miDOUBLE: case miINT64: case miUINT64: return 8;
                default: throw new NotSupportedException($"MAT data type {type} cannot be read here.");
            }
        }

        internal static double ReadNumber(byte[] buffer, int type, int position)
        {
            switch (type)
            {
                case miINT8: return (sbyte)buffer[position];
                case miUINT8: return buffer[position];
                case miINT16: return BitConverter.ToInt16(buffer, position);
                case miUINT16: return BitConverter.ToUInt16(buffer, position);
                case miINT32: return BitConverter.ToInt32(buffer, position);
                case miUINT32: return BitConverter.ToUInt32(buffer, position);
                case miSINGLE: return BitConverter.ToSingle(buffer, position);
                case miDOUBLE: return BitConverter.ToDouble(buffer, position);
                case miINT64: return BitConverter.ToInt64(buffer, position);
                case miUINT64: return BitConverter.ToUInt64(buffer, position);
                default: throw new NotSupportedException($"MAT data type {type} cannot be read here.");
            }
        }
    }
}
