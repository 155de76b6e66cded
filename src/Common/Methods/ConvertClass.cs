/*
 * Static helpers that turn values into the text and byte layouts of a fixed-width message format
 * and read them back. They cover padded fields, hex text, little-endian integers and
 * zero-terminated byte buffers. Text and bytes are converted with Encoding.Default, so results
 * depend on the machine's default code page. ToMyString is the central field formatter, and
 * ChargeTag builds on its "bcn" case. The remaining members are independent checks, comparisons
 * and a tag-value extractor.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;


namespace Common.Methods
{
    public static class ConvertClass
    {
        /// <summary>
        /// Start position is 1-based, so Copy("abcdef", 2, 3) returns "bcd"; a range past the end
        /// throws from Substring.
        /// </summary>
        public static string Copy(string str, int nBegPos, int len)
        {
            return str.Substring(nBegPos - 1, len);
        }

        /// <summary>
        /// 字符两侧加单引号
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Quoted(string str)
        {
            return "\'" + str + "\'";
        }
        /// <summary>
        /// 路径补\
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string PadLastSlash(string str)
        {
            // Reads the last character directly, so an empty string throws
            // IndexOutOfRangeException.
            if(str[str.Length-1] != '\\')
            {
                return str + '\\';
            }
            return str;
        }
        /// <summary>
        /// ' '右侧追加'\0'
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static byte[] PadRightNull(byte[] bytes)
        {
            // Null passes straight through; any other array, including an empty one, gains exactly
            // one trailing zero byte.
            if (bytes == null)
            {
                return bytes;
            }
            byte[] retval = new byte[bytes.Length + 1];
            Array.Copy(bytes, 0, retval, 0, bytes.Length);
            retval[bytes.Length] = Convert.ToByte('\0');
            return retval;
        }

        /// <summary>
        /// ' '右侧删除'\0'
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static byte[] DelRightNull(byte[] bytes)
        {
            if (bytes == null)
            {
                return bytes;
            }
            // Only one trailing zero byte is removed, and the input must be non-empty, since
            // bytes[Length - 1] is read first.
            if (bytes[bytes.Length - 1] != 0)
            {
                return bytes;
            }
            byte[] retval = new byte[bytes.Length - 1];
            Array.Copy(bytes, 0, retval, 0, bytes.Length - 1);
            return retval;
        }

        /// <summary>
        /// Formats a value into a fixed-width field chosen by FieldType; an unknown type returns
        /// null, and any exception is rethrown with the value and nLen in its message.
        /// </summary>
        public static string ToMyString(this string value, string FieldType, int nLen)
        {
            try
            {
                int t = 0;
                // The length check counts characters and is skipped for "d", because a date string
                // is reformatted to eight digits whatever its input length.
                if (value.Length > nLen && FieldType!="d")
                {
                    throw new Exception("该字段长度超过最大值:" + nLen.ToString());
                }
                if (FieldType == "an")  //左对齐补空格
                {
                    // Padding is measured in default-encoding bytes, so multi-byte characters take
                    // more of the field; for example "ab" with nLen 5 becomes "ab" plus three
                    // spaces.
                    return value + new string(' ', nLen - Encoding.Default.GetByteCount(value));
                }
                if (FieldType == "cn")
                {
                    return value + new string('F', nLen - value.Length);
                }
                if (FieldType == "bcn")
                {
                    if (nLen - value.Length > 0)
                    {
                        // Left-pads with zeros by formatting 0 with a "d" width, for example value
                        // "12" with nLen 4 formats 0 as "00" and returns "0012".
                        return t.ToString("d" + (nLen - value.Length).ToString()) + value;
                    }
                    return value;
                }
                if (FieldType == "b")
                {
                    int t2 = value.Length;
                    if (t2 == 0)
                    {
                        // An empty value becomes nLen zeros. Otherwise the value is parsed as
                        // decimal and written as lowercase hex of at least nLen digits, so "255"
                        // with nLen 4 gives "00ff".
                        value = t2.ToString("d" + nLen.ToString());
                    }
                    else
                    {
                        value = Convert.ToInt32(value).ToString("x" + nLen.ToString());
                    }
                    return value;
                }
                if (FieldType == "d")
                {
                    try
                    {
                        return Convert.ToDateTime(value).ToString("yyyyMMdd");
                    }
                    catch (Exception)
                    {
                        // An unparseable date gives eight F characters in place of a date.
                        return "FFFFFFFF";
                    }
                }
                else if (FieldType == "y")
                {
                    try
                    {
                        // Splits eight digits into the first four, the next two and the rest,
                        // joined by dashes; input shorter than six characters falls back to
                        // today's date.
                        return value.Substring(0, 4) + "-" + value.Substring(4, 2) + "-" + value.Substring(6);
                    }
                    catch (Exception)
                    {
                        return System.DateTime.Now.ToString("yyyy-MM-dd");
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception("ToMyString方法发生错误。数据：" + value + " 返回长度：" + nLen.ToString() + " 错误原因：" + ex.Message);
            }
        }

        public static byte[] HexToByte(string hexString) //十六进制格式String转换成Byte[]比如"2D7E90 80"-->byte[]{0x2D 0x7E 0x90 0x80}
        {
            // Spaces are removed before pairing digits, so "2D7E90 80" yields 2D 7E 90 80.
            hexString = hexString.Replace(" ", "");
            if ((hexString.Length % 2) != 0)
            {
                // With an odd digit count, the added space is stripped again before parsing, so
                // the last digit is read alone: "2D7" gives 0x2D, 0x07.
                hexString += " ";
            }
            int arybLen = hexString.Length / 2;
            byte[] returnBytes = new byte[arybLen];
            for (int i = 0; i < arybLen; i++)
            {
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2).Replace(" ", ""), 16);
            }
            return returnBytes;
        }

        /// <summary>
        /// 16进制串转字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string HexToStr(string str)
        {
            
            return Encoding.Default.GetString(HexToByte(str));
        }

        /// <summary>
        /// Each byte is written with "X", not "X2", so a byte below 0x10 gives a single digit, for
        /// example 0x0A appends "A".
        /// </summary>
        public static string StrToHex(string str)
        {
            
            byte[] bytes = Encoding.Default.GetBytes(str);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                sb.Append(bytes[i].ToString("X"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Splits into four bytes, lowest first; 0x01020304 gives {0x04, 0x03, 0x02, 0x01}.
        /// </summary>
        public static byte[] intToByte(int i)
        {
            return new byte[]{
                (byte)(0xFF&i),
                (byte)((0xFF00&i) >> 8),
                (byte)((0xFF0000&i) >> 16),
                (byte)((0xFF000000L&i) >> 24)
            };
        }

        //将ushort转换成bytes值类似：02 03
        public static byte[] UInt16ToBytes(ushort value)
        {
            // BitConverter uses the machine's byte order, which is low byte first on little-endian
            // hardware.
            return BitConverter.GetBytes(value);
        }
        public static UInt16 BytesToUInt16(byte[] value)
        {
            // Any array that is not exactly two bytes gives 0 instead of an exception.
            if(value.Length != 2)
            {
                return 0;
            }
            return BitConverter.ToUInt16(value, 0);
        }

        /********************************************
        * 函数：bytesToInt
        * 参数说明：bytes:byte数组，低位在前
        * 返回值:由前2至3个字节组成的整型值
        * 功能:将byte数组转为整型值
        ********************************************/
        public static int bytesToInt(byte[] bytes)
        {
            // At least two bytes are required; a third byte is added as bits 16–23, and any
            // further bytes are ignored, so {0x34, 0x12} gives 0x1234.
            int ret = bytes[0] & 0xFF;
            ret |= (bytes[1] << 8) & 0xFF00;
            if (bytes.Length > 2)
            {
                ret |= (bytes[2] << 16) & 0xFF0000;
            }
            return ret;
        }

        //以字符串格式返回byte数组
        public static int bytesToStrToInt(this byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                sb.Append(bytes[i].ToString("X2"));            //将byte数组内每一个element转成两位的16进制后加在一起。
            }
            // Reads the bytes as one big-endian hex number, so {0x12, 0x34} gives "1234" and then
            // 4660, the reverse byte order from bytesToInt; an empty array throws FormatException.
            return int.Parse(sb.ToString(), System.Globalization.NumberStyles.HexNumber);
        }
        //byte数组转16进制字符串
        public static string bytesToHexStr(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                sb.Append(bytes[i].ToString("X2"));            //将byte数组内每一个element转成两位的16进制后加在一起。
            }
            return sb.ToString();
        }

        //车位号 转协议格式 8F补F
        public static string ChargeTag(string src)
        {
            // Each X becomes F, then the "bcn" rule zero-pads to four characters, so "12X" becomes
            // "012F"; more than four characters throws.
            string srcTmp = src.Replace('X', 'F');
            return ToMyString(srcTmp, "bcn", 4);
        }

        /// <summary>
        /// ASCII字符转BCD码
        /// </summary>
        /// <param name="AscData"></param>
        /// <returns>10=>0x10</returns>
        public static byte[] AscToBcd(this string AscData)
        {
            // Each character pair is parsed as a hex byte, so "1025" gives {0x10, 0x25}; odd
            // length throws, and non-hex digits make Convert.ToByte throw.
            if ((AscData.Length % 2) != 0)
            {
                throw new Exception("asc 数据不是2的倍数！");
            }
            byte[] ByteData = new byte[AscData.Length / 2];

            for (int i = 0; i < (AscData.Length / 2); i++)
            {
                ByteData[i] = Convert.ToByte(AscData.Substring(i * 2, 2), 16); 
            }
            return ByteData;
        }

        public static string BcdToAsc(byte[] bcdData)
        {
            string AscData = "";
            for (int i = 0; i < bcdData.Length; i++)
            {
                // "X2" already gives uppercase, two-digit output, so the result is the inverse of
                // AscToBcd.
                AscData += bcdData[i].ToString("X2");
            }
            return AscData.ToUpper();
        }

        public static byte[] StrToByte(string str)
        {
            return Encoding.Default.GetBytes(str);
        }
        public static string ByteToStr(byte[] bydata)
        {
            if (bydata == null)
            {
                // Null decodes to an empty string rather than throwing.
                return "";
            }
            return Encoding.Default.GetString(bydata);
        }

        //截取21 24 byte[] 
        public static string subByte(int startValue, int length, byte[] byData)
        {
            // Bytes past the end of byData are left as zeros and decode as NUL characters, so the
            // result is always length bytes long before decoding.
            byte[] newB = new byte[length];
            int j = 0;
            for (int i = 0; i < byData.Length; i++)
            {
                if (i >= startValue)
                {
                    if (i >= (startValue + length))
                    {
                        break;
                    }
                    newB[j] = byData[i];
                    j++;
                }
            }
            return Encoding.Default.GetString(newB);
        }






        /// <summary>
        /// 获得某节点的值
        /// </summary>
        /// <param name="strSrc">整个字符串</param>
        /// <param name="strNodeDesc">节点描述(例如<infos></infos>,那么传递节点描述的参数为:infos)</param>
        /// <returns></returns>
        public static string GetNodeValue(string strSrc, string strNodeDesc)
        {
            // strNodeDesc is placed into the pattern unescaped. The lookarounds leave the tags out
            // of the match. The lazy ".*?" stops at the nearest closing tag, and "." does not
            // cross line breaks.
            Regex r = new Regex(@"(?<=<" + strNodeDesc + ">)(.*?)(?=</" + strNodeDesc + ">)", RegexOptions.IgnoreCase);
            // 在字符串中查阅 Regex 对象定义的正则表达式模式的所有匹配项。返沪值为查找的字符串
            MatchCollection mc = r.Matches(strSrc);
            string strV = "";
            foreach (Match mt in mc)
            {
                // Every match is concatenated, so "<a>1</a><a>2</a>" with "a" returns "12"; no
                // match gives "".
                strV += mt.Value;
            }
            return strV;
        }

        /// <summary>
        /// 若value长度不够len则左侧补0，否则返回原值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string RowLen(int value, int len)
        {
            string str = value.ToString();
            // For example, 7 with len 3 becomes "007"; a value already len digits or longer is
            // returned unchanged.
            for (int i = value.ToString().Length; i < len; i++)
            {
                str = "0" + str;
            }
            return str;
        }


        public static bool IsHexadecimal(string str)
        {
            // The "+" means an empty string does not match; the same holds for the other Is…
            // checks below.
            return Regex.IsMatch(str, "^[A-Fa-f0-9]+$");
        }

        public static bool IsOctal(string str)
        {
            return Regex.IsMatch(str, "^[0-7]+$");
        }

        public static bool IsBinary(string str)
        {
            return Regex.IsMatch(str, "^[0-1]+$");
        }

        public static bool IsDecimal(string str)
        {
            return Regex.IsMatch(str, "^[0-9]+$");
        }



        public static bool compareArr(string[] arr1, string[] arr2)
        {
            // Equal when both hold the same elements the same number of times, in any order.
            bool bRet = (arr1.Length == arr2.Length) &&
                        arr1.OrderBy(a => a, StringComparer.Ordinal).SequenceEqual(arr2.OrderBy(b => b, StringComparer.Ordinal));
            return bRet;
        }

        public static bool ByteBuffEquals(byte[] array1, byte[] array2)
        {
            // A null array never compares equal, not even when both are null.
            if(array1 == null||array2 == null)
            {
                return false;
            }
            if (array1.Length != array2.Length)
            {
                return false;
            }
            for (int i = 0; i < array1.Length; i++)
            {
                if (array1[i] != array2[i])
                {
                    return false;
                }
            }
            return true;
        }

        public static bool ByteBuffEquals(byte[] array1, byte[] array2, int len)
        {
            if (array1 == null || array2 == null)
            {
                return false;
            }
            // Only the first len bytes are compared; len 0 returns true for any two non-null
            // arrays.
            if (array1.Length < len || array2.Length < len)
            {
                return false;
            }
            for (int i = 0; i < len; i++)
            {
                if (array1[i] != array2[i])
                {
                    return false;
                }
            }
            return true;
        }

        public static bool CharBuffEquals(char[] array1, char[] array2)
        {
            if (array1 == null || array2 == null)
            {
                return false;
            }
            if (array1.Length != array2.Length)
            {
                return false;
            }
            for (int i = 0; i < array1.Length; i++)
            {
                if (array1[i] != array2[i])
                {
                    return false;
                }
            }
            return true;
        }



    }
}
