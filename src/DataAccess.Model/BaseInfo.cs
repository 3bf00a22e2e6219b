using System;
using System.Collections;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    #region Information class

    /// <summary>
    /// Base information class
    /// </summary>
    [System.Serializable]
    public abstract class BaseInfo
    {
        /// <summary>
        /// Unlimited size value
        /// </summary>
        protected static readonly long SIZE_UNLIIMITED = -1;

        /// <summary>
        /// Member value ID 
        /// </summary>
        protected long m_Key;

#region Property


        /// <summary>
        /// Member value ID property
        /// </summary>
        public virtual long Key
        {
            get
            {
                return m_Key;
            }
            
            set
            {
                m_Key = value;
            }
        }

        /// <summary>
        /// Class ID property
        /// </summary>
        protected uint ClassID
        {
            get
            {
                return m_ClassID;
            }
            
            set
            {
                m_ClassID = value;
            }
        }

#endregion

        /// <summary>
        /// Class ID
        /// </summary>
        private uint m_ClassID;

        /// <summary>
        /// Default constructor cannot be used
        /// </summary>
        private BaseInfo()
        {
            // Blank constructor
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_ClassID">Class ID</param>
        protected BaseInfo(uint i_ClassID)
        {
            // The class ID is stored first because every validation error code below combines it
            // with an API code through a bitwise OR.
            m_ClassID = i_ClassID;
            // Tracing starts for every instance, including the trace that derived constructors
            // start themselves.
            SrvcTrace.TraceStart( typeof( BaseInfo ), InfoXMLFilePath.INFOMATION_XML_FILE_NAME );
        }

        /// <summary>
        /// Check the type of value
        /// </summary>
        /// <param name="i_ItemName">Item name</param>
        /// <param name="i_Value">Value</param>
        /// <param name="i_Type">Type</param>
        /// <param name="i_Nullable">Whether the value may be null</param>
        /// <exception cref="SrvcNullReferenceException">Content is null</exception>
        /// <exception cref="SrvcValidateException">The type of value is different</exception>
        protected virtual void ValidateValueType(string i_ItemName, object i_Value, System.Type i_Type, bool i_Nullable)
        {
            // With null allowed, a null value passes and its type is not checked at all.
            if (i_Value == null)
            {
                // ToString on the item name below throws if the name itself is null, before the
                // intended exception is raised.
                if (i_Nullable.Equals(false))
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "invalid value in {0}(null).", i_ItemName.ToString());
                    throw new SrvcNullReferenceException(ModuleErrId.Model, m_ClassID | ApiCode.BaseInfo.ValidateType, "invalid value(null).");
                }
            }
            else
            {
                // The type must match exactly, so a value of a derived type fails even though it
                // could be assigned to i_Type.
                if (!i_Value.GetType().Equals(i_Type))
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "unknwon type of value in {0}({1}).", i_ItemName, i_Value.GetType());
                    throw new SrvcValidateException(ModuleErrId.Model, m_ClassID | ApiCode.BaseInfo.ValidateType, "unknwon type of value.", null, Reasons.InvalidValueType);
                }
            }
        }
        
        /// <summary>
        /// Check the content of the value
        /// </summary>
        /// <param name="i_Value">Actual value</param>
        /// <exception cref="SrvcValidateException">Content is zero</exception>
        protected virtual void ValidateKeyZero(long i_Value)
        {
            // Only zero is rejected; negative keys pass this check.
            if (i_Value.Equals(0L))
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Zero cannot be set to the key. ({0}).", i_Value);
                throw new SrvcValidateException(ModuleErrId.Model, m_ClassID | ApiCode.BaseInfo.ValidateKeyZero, "Zero cannot be set to the key. ", null, Reasons.InvalidKeyType);
            }
        }

        /// <summary>
        /// Check the content of the value
        /// </summary>
        /// <param name="i_ItemName">Item name</param>
        /// <param name="i_List">Array list</param>
        /// <param name="i_Type">Type</param>
        /// <param name="i_ListNullable">Whether the array list may be null</param>
        /// <param name="i_ValueNullable">Whether the content of the array list items may be null</param>
        /// <exception cref="SrvcNullReferenceException">Content is null</exception>
        /// <exception cref="SrvcValidateException">The type of value is different</exception>
        protected virtual void ValidateArrayList( string i_ItemName, IList i_List, System.Type i_Type, bool i_ListNullable, bool i_ValueNullable )
        {
            // Items are not null, the capacity is 0 or more
            if ( i_List != null )
            {
                // The list is walked in order and the first bad item throws, so later items are
                // never checked.
                foreach( object val in i_List )
                {
                    // Break in the case of inappropriate configuration
                    if ( val == null )
                    {
                        if ( i_ValueNullable.Equals( false ) )
                        {
                            SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString() );
                            // IndexOf(null) gives the position of the first null in the list,
                            // which is the item being reported here.
                            SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, "invalid value in {0}.{1}(null).", i_ItemName, i_List.IndexOf( val ) );
                            throw new SrvcNullReferenceException( ModuleErrId.Model, m_ClassID | ApiCode.BaseInfo.ValidateArrayList, "invalid value(null)." );
                        }
                    }
                    else if ( !val.GetType().Equals( i_Type ) )
                    {
                        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString() );
                        SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, "unknwon type of value in {0}.{1}({2}).", i_ItemName, val.ToString(), val.GetType() );
                        throw new SrvcValidateException( ModuleErrId.Model, m_ClassID | ApiCode.BaseInfo.ValidateArrayList, "unknwon type of value.", null, Reasons.InvalidValueType );
                    }
                }
            }
            else
            {
                // An empty list passes whatever the nullable flags say; only a null list is tested
                // against i_ListNullable.
                if ( i_ListNullable.Equals( false ) )
                {
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString() );
                    SrvcTrace.WriteLine( SrvcTrace.TraceLevel.ERROR, "invalid value in {0}(null).", i_ItemName );
                    throw new SrvcNullReferenceException( ModuleErrId.Model, m_ClassID | ApiCode.BaseInfo.ValidateArrayList, "invalid value(null)." );
                }
            }
        }

        /// <summary>
        /// Check the content of the value
        /// </summary>
        /// <param name="i_ItemName">Item name</param>
        /// <param name="i_Value">Actual Value</param>
        /// <param name="i_Min">Minimum value (-1 is unlimited)</param>
        /// <param name="i_Max">Maximum value (-1 is unlimited)</param>
        /// <param name="i_Nullable">Whether the byte array may be null</param>
        /// <exception cref="SrvcNullReferenceException">Content is null</exception>
        /// <exception cref="SrvcValidateException">The size is less than the minimum or over the maximum</exception>
        public virtual void ValidateByteArray(string i_ItemName, byte[] i_Value, long i_Min, long i_Max, bool i_Nullable)
        {
            // Valid in the case of null or not
            if (i_Value != null)
            {
                // Check the minimum value
                if (!i_Min.Equals(SIZE_UNLIIMITED) && i_Value.Length < i_Min)
                {
                    // Pass SIZE_UNLIIMITED (-1) for either bound to skip it; any other negative
                    // bound is compared as given and never fails.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "invalid value in{0}. under size minimum.", i_ItemName);
                    throw new SrvcValidateException(ModuleErrId.Model, m_ClassID | ApiCode.BaseInfo.ValidateByteArray, "value under size minimum.", null, Reasons.UnderMinSize);
                }

                // Check the maximum value
                if (!i_Max.Equals(SIZE_UNLIIMITED) && i_Value.Length > i_Max)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "invalid value in{0}. Over size limit.", i_ItemName);
                    throw new SrvcValidateException(ModuleErrId.Model, m_ClassID | ApiCode.BaseInfo.ValidateByteArray, "value over size limit.", null, Reasons.OverMaxSize);
                }
            }
            // Process in the case of null
            else
            {
                // Error if it does not allow null
                if (i_Nullable.Equals(false))
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "invalid value in {0}.(null).", i_ItemName);
                    throw new SrvcNullReferenceException(ModuleErrId.Model, m_ClassID | ApiCode.BaseInfo.ValidateByteArray, "invalid value(null).");
                }
            }
        }

        /// <summary>
        /// Check the content of value
        /// </summary>
        /// <param name="i_ItemName">Item name</param>
        /// <param name="i_Value">Actual value</param>
        /// <param name="i_Min">Minimum value (-1 is unlimited)</param>
        /// <param name="i_Max">Maximum value (-1 is unlimited)</param>
        /// <param name="i_Nullable">Whether the string may be null</param>
        /// <exception cref="SrvcNullReferenceException">Content is null</exception>
        /// <exception cref="SrvcValidateException">The length is less than the minimum or over the maximum</exception>
        public virtual void ValidateString(string i_ItemName, string i_Value, long i_Min, long i_Max, bool i_Nullable)
        {
            // Valid in the case of null or not
            if (i_Value != null)
            {
                // Check the minimum value
                if (!i_Min.Equals(SIZE_UNLIIMITED) && i_Value.Length < i_Min)
                {
                    // As with byte arrays, -1 skips a bound and the minimum is checked before the
                    // maximum.
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "invalid value in{0}. under length minimum.", i_ItemName);
                    throw new SrvcValidateException(ModuleErrId.Model, m_ClassID | ApiCode.BaseInfo.ValidateString, "value under length minimum.", null, Reasons.UnderMinSize);
                }

                // Check the maximum value
                if (!i_Max.Equals(SIZE_UNLIIMITED) && i_Value.Length > i_Max)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "invalid value in{0}. Over length limit.", i_ItemName);
                    throw new SrvcValidateException(ModuleErrId.Model, m_ClassID | ApiCode.BaseInfo.ValidateString, "value over length limit.", null, Reasons.OverMaxSize);
                }
            }
            // Process in the case of null
            else
            {
                // Error if it does not allow null
                if (i_Nullable.Equals(false))
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "invalid value in {0}.(null).", i_ItemName);
                    throw new SrvcNullReferenceException(ModuleErrId.Model, m_ClassID | ApiCode.BaseInfo.ValidateString, "invalid value(null).");
                }
            }
        }
        
        /// <summary>
        /// Check the possibility to convert to 32-bit integer
        /// </summary>
        /// <param name="i_Value">64-bit integer value</param>
        /// <exception cref="SrvcBadValueException">Isn't possible to convert to 32bit integer</exception>
        public virtual void ValidateInt64To32(long i_Value)
        {
            // Error if it is not located between -2147483648 - 2147483647 which are the values range of a 32-bit signed integer
            if (i_Value < int.MinValue || int.MaxValue < i_Value)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Isn't possible to convert to 32bit integer. {0}", i_Value);
                // This reports the TryParse API code, not one of its own.
                throw new SrvcBadValueException(ModuleErrId.Model, m_ClassID | ApiCode.BaseInfo.TryParse, "Isn't possible to convert to 32bit integer.", null);
            }
        }

        /// <summary>
        /// Check the possibility to convert to an integer
        /// </summary>
        /// <param name="i_Value">Value</param>
        /// <param name="o_Paresed">Converted value</param>
        /// <exception cref="SrvcBadValueException">Isn't possible to convert to an integer</exception>
        public virtual void Int32TryParse(string i_Value, out int o_Paresed)
        {
            // Error in TryParse
            if (Int32.TryParse(i_Value, out o_Paresed).Equals(false))
            {
                // TryParse uses the current culture, so the accepted number format depends on the
                // machine's settings.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Isn't possible to convert to numerical. {0}", i_Value);
                throw new SrvcBadValueException(ModuleErrId.Model, m_ClassID | ApiCode.BaseInfo.TryParse, "Isn't possible to convert to numerical.", null);
            }
        }

        /// <summary>
        /// Check the possibility to convert to a 64-bit integer
        /// </summary>
        /// <param name="i_Value">Value</param>
        /// <param name="o_Paresed">Converted value</param>
        /// <exception cref="SrvcBadValueException">Isn't possible to convert to an 64-bit integer</exception>
        public virtual void Int64TryParse(string i_Value, out long o_Paresed)
        {
            // Error in TryParse
            if (Int64.TryParse(i_Value, out o_Paresed).Equals(false))
            {
                // As with Int32TryParse, a null or empty string fails and throws rather than
                // yielding 0.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "Isn't possible to convert to numerical. {0}", i_Value);
                throw new SrvcBadValueException(ModuleErrId.Model, m_ClassID | ApiCode.BaseInfo.TryParse, "Isn't possible to convert to numerical.", null);
            }
        }
    }
    
    #endregion
}
