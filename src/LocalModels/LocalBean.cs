/*
 * Decodes one record of a local data table from a shared byte buffer. readFromBytes sets the
 * buffer and start offset, reads a 16-bit length prefix, then calls the subclass's readImpl, which
 * pulls the fields in order through the protected read helpers. Every helper advances one shared
 * position, so the returned position is where the next record starts. Numbers are stored
 * big-endian; strings carry their own 16-bit length. Array, vector and table fields are strings
 * split on ';' or ','.
 */
using System;
using System.Net;
using UnityEngine;
using System.Text;
using System.Collections;

namespace LocalModels
{
    public abstract class LocalBean : BeanBuilder
    {
        /// <summary>
        /// Length prefix of the current record, reported by getLength.
        /// </summary>
        private Int16 messageLength;

        // position of receive data, the first data is length(int16)
        private int position;

        protected LocalBean()
        {
            position = 0;
        }
        /// <summary>
        /// Ticks at the Unix epoch; readDate multiplies the stored value by 10000 ticks, which is
        /// one millisecond, and adds the product to this base.
        /// </summary>
        private readonly static long t19700101 = new DateTime(1970, 1, 1, 0, 0, 0, 0).Ticks;
        private readonly static int time_factor = 10000;
        private readonly static Encoding encoding = Encoding.UTF8;

        public abstract string GetFilename();

        public abstract LocalBean createBean();

        byte[] raws;

        /// <summary>
        /// Returns the offset just past this record, or -1 when readImpl reports failure. For
        /// example, a Difficult_Difficult row read at offset 0 consumes 2 + 4 + 4 + 4 + 4 bytes, so
        /// the method returns 18.
        /// </summary>
        public int readFromBytes(byte[] raws, int startPos)
        {
            this.raws = raws;
            position = startPos;
            try
            {
                messageLength = readShort();
                if (!readImpl())
                {
                    return -1;
                }

            }
            catch (Exception e)
            {
                throw e;
            }

            return position;
        }
   

        public int getLength()
        {
            return messageLength;
        }

        protected abstract bool readImpl();

        /// <summary>
        /// Copies buffLength bytes from the current position into datas; reading past the end of
        /// raws throws IndexOutOfRangeException from the array access.
        /// </summary>
        protected void readBytes(byte[] datas, int buffLength)
        {
            int datasPos = 0;
            while (datasPos < buffLength)
            {
                datas[datasPos] = raws[position];
                datasPos++;
                position++;
            }
        }

        protected Int16 readShort()
        {
            byte[] shortBytes = new byte[2];
            readBytes(shortBytes, 2);
            // BitConverter reads in host order, so NetworkToHostOrder converts the big-endian file
            // value: the bytes 01 00 become 256 on a little-endian host.
            Int16 t = BitConverter.ToInt16(shortBytes, 0);
            t = IPAddress.NetworkToHostOrder(t);
            return t;
        }

        /// <summary>
        /// Stored as a 16-bit value; only exactly 1 is true, and any other value is false.
        /// </summary>
        protected bool readBool()
        {
            Int16 t = readShort();
            if (t == 1)
            {
        		return true;
            }
            return false;
        }

        protected Int32 readInt()
        {
            byte[] intBytes = new byte[4];
            readBytes(intBytes, 4);
            Int32 t = BitConverter.ToInt32(intBytes, 0);
            t = IPAddress.NetworkToHostOrder(t);
            return t;
        }

        /// <summary>
        /// Parsed from a ';'-separated string, so "3;7;12" gives {3, 7, 12}; an element that fails
        /// to parse is logged and left as 0.
        /// </summary>
        protected Int32[] readIntArray()
        {
            string[] strings = readStringArray(";");
            if (strings == null || strings.Length <= 0)
            {
                return new Int32[0];
            }
            int[] ints = new int[strings.Length];
            for (int i = 0; i < strings.Length; i++)
            {
                try
                {
                    ints[i] = int.Parse(strings[i]);
                }
                catch (Exception)
                {
                    Debug.LogError(strings);
                }
            }
            return ints;
        }

        protected Int64 readLong()
        {
            byte[] longBytes = new byte[8];
            readBytes(longBytes, 8);
            Int64 t = BitConverter.ToInt64(longBytes, 0);
            t = IPAddress.NetworkToHostOrder(t);
            return t;
        }

        /// <summary>
        /// Unlike readIntArray, a malformed element here throws from long.Parse; the float and
        /// double arrays behave the same way.
        /// </summary>
        protected Int64[] readLongArray()
        {
            string[] strings = readStringArray(";");
            if (strings == null || strings.Length <= 0)
            {
                return new Int64[0];
            }

            Int64[] ints = new Int64[strings.Length];

            for (int i = 0; i < strings.Length; i++)
            {
                ints[i] = long.Parse(strings[i]);
            }

            return ints;
        }

        protected DateTime readDate()
        {
            Int64 ticks = readLong() * time_factor + t19700101;
            DateTime d = new DateTime(ticks);
            return d;
        }
        /// <summary>
        /// The four bytes are byte-swapped as an int first, so the float's bit pattern is in host
        /// order before it is reinterpreted.
        /// </summary>
        protected float readFloat()
        {
            byte[] strings = new byte[4];
            readBytes(strings, 4);
            int i = BitConverter.ToInt32(strings, 0);
            i = IPAddress.NetworkToHostOrder(i);
            byte[] strings2 = BitConverter.GetBytes(i);
            float j = BitConverter.ToSingle(strings2, 0);
            return j;
        }
        protected float[] readFloatArray()
        {
            string[] strings = readStringArray(";");
        	if (strings == null || strings.Length <= 0)
        	{
        		return new float[0];
        	}
            float[] ints = new float[strings.Length];

            for (int i = 0; i < strings.Length; i++)
            {
                ints[i] = float.Parse(strings[i]);
            }
            return ints;
        }
        /// <summary>
        /// Same swap as readFloat, but on 8 bytes, reinterpreted through Int64BitsToDouble.
        /// </summary>
        protected double readDouble()
        {
            byte[] doubleBytes = new byte[8];
            readBytes(doubleBytes, 8);
            Int64 t = BitConverter.ToInt64(doubleBytes, 0);
            t = IPAddress.NetworkToHostOrder(t);
            double r = BitConverter.Int64BitsToDouble(t);
            return r;
        }
        protected double[] readDoubleArray()
        {
            string[] strings = readStringArray(";");
            if (strings == null || strings.Length <= 0)
            {
                return new double[0];
            }
            double[] ints = new double[strings.Length];

            for (int i = 0; i < strings.Length; i++)
            {
                ints[i] = double.Parse(strings[i]);
            }

            return ints;
        }
        /// <summary>
        /// Expects "x,y,z"; any other element count yields Vector3.zero, while a malformed number
        /// throws from float.Parse.
        /// </summary>
        protected Vector3 readVector3()
        {
            Vector3 vec = Vector3.zero;
            string[] vars = readStringArray(",");
        	if (vars == null || vars.Length <= 0 || vars.Length != 3)
        	{
        		return vec;
        	}
            vec.x = float.Parse(vars[0]);
            vec.y = float.Parse(vars[1]);
            vec.z = float.Parse(vars[2]);
            return vec;
        }
        /// <summary>
        /// Same as readVector3, but with exactly two components.
        /// </summary>
        protected Vector2 readVector2()
        {
            Vector2 vec = Vector2.zero;
            string[] vars = readStringArray(",");
        	if (vars == null || vars.Length <= 0 || vars.Length != 2)
        	{
        		return vec;
        	}
            vec.x = float.Parse(vars[0]);
            vec.y = float.Parse(vars[1]);
            return vec;
        }
        /// <summary>
        /// Entries are ';'-separated key,value pairs, so "a,1;b,2" maps a to 1 and b to 2, both as
        /// strings; a pair without exactly two parts throws, and a repeated key throws from
        /// Hashtable.Add.
        /// </summary>
        protected Hashtable readHashtable()
        {
            Hashtable table = new Hashtable();
            string[] strings = readStringArray(";");
        	if (strings == null || strings.Length <= 0 )
        	{
        		return table;
        	}
            foreach (string kvString in strings)
            {
                string[] pairs = kvString.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                if (pairs == null || pairs.Length != 2)
                {
                    throw new Exception("readHashtable() error. maybe use the chinese symbol in excel. example: , like ，");
                }
                table.Add(pairs[0], pairs[1]);
            }
            return table;
        }

        /// <summary>
        /// The 16-bit length counts its own two bytes, so a prefix of 7 is followed by 5 bytes of
        /// UTF-8 text.
        /// </summary>
        protected string readLocalString()
        {
            Int16 buffLength = readShort();
            byte[] byteBuilder = new byte[buffLength-2];
            readBytes(byteBuilder, (buffLength-2));
            string target;
            try
            {
                target = encoding.GetString(byteBuilder, 0, byteBuilder.Length);
            }
            catch(Exception){
                target = string.Empty;
            }
            return target;
        }

        /// <summary>
        /// Empty strings and empty pieces are dropped, so an empty field gives an empty array
        /// rather than null.
        /// </summary>
        protected string[] readStringArray(string delimiter = ";")
        {
            string args = readLocalString();
        	if (args == null || args.Length <= 0)
        	{
        		return new string[0];
        	}
            string[] strings = args.Split(new string[] { delimiter }, StringSplitOptions.RemoveEmptyEntries);
            if (strings == null || strings.Length <= 0)
            {
        		return new string[0];
            }
            return strings;
        }

    }
}
