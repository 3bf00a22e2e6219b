/*
 * Stores and reads per-user, per-device SMS passwords in the DamAuthSetSms table, keeping each
 * password encrypted as a ciphertext and initial-vector pair. The three read methods query rows
 * through SqlHelper and copy each binary pair into a private SmsAuthInfoBuffer. Only after the
 * reader is disposed do they turn each buffer into a decrypted SmsAuthInfo. SetAuthInfo runs the
 * reverse path: it encrypts the password, then writes it with a single statement that updates an
 * existing row or inserts a new one. Every public method wraps SqlException in
 * SrvcDataBaseException and any other exception in SrvcGeneralException, and writes an API trace
 * on entry and in its finally block.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.SqlServerDal
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Collections.Generic;
    using Selnevel.ManagementConsole.CodeLog;
    using Selnevel.ManagementConsole.DbUtility;
    using Selnevel.ManagementConsole.Framework.KeyRingManagement.Model;
    using Selnevel.ManagementConsole.Plugin.Common.Srvc;
    using Selnevel.ManagementConsole.Plugin.AuthenticationSettings;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
    using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

    /// <summary>
    /// DAL class of DeviceAuthSms.
    /// </summary>
    public class DeviceAuthSms : IDeviceAuthSms
    {
        #region Constant definition

        /// <summary>
        /// SQL: Get all the authentication information.
        /// </summary>
        private const string SQL_GETAUTHINFO_ALL
            = @"SELECT UserId, DeviceId, PasswordCode, PasswordVector FROM DamAuthSetSms";

        /// <summary>
        /// SQL: Get SMS authentication information of all the devices that the user can access.
        /// </summary>
        private const string SQL_GETAUTHINFO_ALL_FOR_A_USER
            = @"SELECT UserId, DeviceId, PasswordCode, PasswordVector FROM DamAuthSetSms WHERE UserId=@UserId";

        /// <summary>
        /// SQL: Get SMS authentication information about the specified device for the user.
        /// </summary>
        private const string SQL_GETAUTHINFO_OF_A_DEVICE_FOR_A_USER
            = "SELECT Sms.UserId, Sms.DeviceId, "
            + " Sms.PasswordCode, Sms.PasswordVector "
            + " FROM DamAuthSetSms AS Sms "
            + " INNER JOIN DamUseNowAuthentication AS UseAuth "
            + " ON Sms.DeviceID = UseAuth.DeviceID AND Sms.UserID = UseAuth.UserID "
            + " WHERE (Sms.UserId=@UserId AND Sms.DeviceId=@DeviceId)";

        /// <summary>
        /// SQL: Set SMS authentication information.
        /// </summary>
        private const string SQL_SET_AUTHINFO_SMS
            = "IF EXISTS (SELECT UserId, DeviceId, PasswordCode, PasswordVector FROM DamAuthSetSms WHERE (UserId=@UserId AND DeviceId=@DeviceId)) "
            + "  BEGIN "
            + "    UPDATE DamAuthSetSms SET PasswordCode=@PasswordCode, PasswordVector=@PasswordVector WHERE (UserId=@UserId AND DeviceId=@DeviceId) "
            + "  END ELSE "
            + "  BEGIN "
            + "    INSERT INTO DamAuthSetSms (UserId, DeviceId, PasswordCode, PasswordVector) VALUES (@UserId, @DeviceId, @PasswordCode, @PasswordVector) "
            + "  END "
            ;

        /// <summary>
        /// SQL param: UserId
        /// </summary>
        private const string SQL_PARM_USERID = "@UserId";

        /// <summary>
        /// SQL param: DeviceId
        /// </summary>
        private const string SQL_PARM_DEVICEID = "@DeviceId";

        /// <summary>
        /// SQL param: Password Code
        /// </summary>
        private const string SQL_PARM_PASSWORD_CODE = "@PasswordCode";

        /// <summary>
        /// SQL param: Password Vector
        /// </summary>
        private const string SQL_PARM_PASSWORD_VECTOR = "@PasswordVector";

        /// <summary>
        /// General error message.
        /// </summary>
        private const string ERR_GENERAL = "general error.";

        /// <summary>
        /// DataBase error message.
        /// </summary>
        private const string ERR_MSG_DATABASE = "dataBase error.";
        #endregion

        #region Variable/Const declaration

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly SimpleLogger m_logger = new SimpleLogger(typeof(DeviceAuthSms));
        #endregion

        #region inner class definition
        /// <summary>
        /// This class stores a temporary authentication information.
        /// (A SmsAuthInfo class cannot be used because the information is stored cryptographically.)
        /// </summary>
        private class SmsAuthInfoBuffer
        {
            /// <summary>
            /// Plain ids copied from the row's first two columns, which GetInt64 reads, so the
            /// columns must be non-null BIGINT values.
            /// </summary>
            private long m_userId;
            private long m_deviceId;
            /// <summary>
            /// Ciphertext and initial vector are kept as raw bytes until GetSmsAuthInfo decrypts
            /// them; both are needed together to recover the password.
            /// </summary>
            private byte[] m_passwordCodeBuffer;
            private byte[] m_passwordVectorBuffer;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="i_userId">User ID</param>
            /// <param name="i_deviceId">Device ID</param>
            /// <param name="i_passwordCodeBuffer">Password Code Buffer</param>
            /// <param name="i_passwordVectorBuffer">Password Vector Buffer</param>
            public SmsAuthInfoBuffer(
                 long i_userId,
                 long i_deviceId,
                 byte[] i_passwordCodeBuffer,
                 byte[] i_passwordVectorBuffer
                )
            {
                // The arrays are stored by reference, so the caller must not reuse them for
                // another row; each read loop allocates fresh arrays per row for this reason.
                m_userId = i_userId;
                m_deviceId = i_deviceId;
                m_passwordCodeBuffer = i_passwordCodeBuffer;
                m_passwordVectorBuffer = i_passwordVectorBuffer;
            }

            /// <summary>
            /// Get the SMS authentication information.
            /// </summary>
            /// <returns>SMS authentication information</returns>
            public SmsAuthInfo GetSmsAuthInfo()
            {
                // Decryption runs here, at call time, so a bad pair fails while results are being
                // built, after the reader is already closed; that failure reaches the caller as
                // SrvcGeneralException.
                return new SmsAuthInfo(
                     m_userId,
                     m_deviceId,
                     AuthInfoCryptography.Instance.Decrypt(
                      new SymmetricEncryptedData(
                       m_passwordCodeBuffer,
                       m_passwordVectorBuffer
                       )
                      )
                    );
            }
        }
        #endregion


        #region IAuthInfo member
        /// <summary>
        /// Get all the authentication information.
        /// </summary>
        /// <returns>List of authentication information</returns>
        public List<SmsAuthInfo> GetAuthInfo()
        {
            // The entry trace is written before the try, so a failure here is not wrapped, while
            // the exit trace in finally runs on every path.
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Api,
                SrvcTrace.TraceInString()
            );

            // Created outside the try so it can be returned after finally; with no rows in the
            // table it comes back as an empty list, not null.
            List<SmsAuthInfo> result = new List<SmsAuthInfo>();
            try
            {
                m_logger.MethodEnter("GetAuthInfo");

                // Rows are collected here first so that no decryption happens while the data
                // reader is still open.
                List<SmsAuthInfoBuffer> authInfoBufferList = new List<SmsAuthInfoBuffer>();

                SmsAuthInfoBuffer lineAuthBuffer = null;

                // No parameters are passed because the query has no filter and returns every
                // stored row.
                using (SqlDataReader rdr =
                            SqlHelper.ExecuteReader(
                             SqlHelper.SQL_CONNECTION_NAME,
                             CommandType.Text,
                             SQL_GETAUTHINFO_ALL,
                             null
                             )
                      )
                {
                    // Columns are read by ordinal and follow the SELECT order: 0 UserId, 1
                    // DeviceId, 2 PasswordCode, 3 PasswordVector.
                    while (rdr.Read())
                    {
                        // Each array is sized from the column's full length, so GetBytes copies
                        // the whole value from offset 0. For example, a 16-byte code gives a
                        // 16-byte array filled in one call. A NULL column has no length and raises
                        // an exception here.
                        byte[] passowrdCode = new byte[rdr.GetSqlBytes(2).Length];
                        byte[] passwordVector = new byte[rdr.GetSqlBytes(3).Length];

                        //It is a binarry.
                        rdr.GetBytes(2, 0, passowrdCode, 0, passowrdCode.Length);
                        rdr.GetBytes(3, 0, passwordVector, 0, passwordVector.Length);

                        // A new buffer is built per row because it keeps references to this row's
                        // two arrays.
                        lineAuthBuffer = new SmsAuthInfoBuffer(
                         rdr.GetInt64(0),
                         rdr.GetInt64(1),
                         passowrdCode,
                         passwordVector
                        );

                        authInfoBufferList.Add(lineAuthBuffer);

                        // Only the local references are dropped; the arrays stay alive through the
                        // buffer just added to the list.
                        passowrdCode = null;
                        passwordVector = null;
                    }
                }

                // Decrypts in read order, so the result keeps the reader's row order; a single
                // failing row aborts the whole call and nothing is returned.
                foreach (SmsAuthInfoBuffer buffer in authInfoBufferList)
                {
                    result.Add(buffer.GetSmsAuthInfo());
                }
            }
            catch (SqlException e)
            {
                // Database failures are traced and rethrown as SrvcDataBaseException, with the
                // SqlException kept as the inner exception.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.DeviceAuthSms.GetAuthInfo_All,
                        ERR_MSG_DATABASE,
                        e
                    );
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );
                // Any non-SQL failure, including one raised during decryption, is rethrown as
                // SrvcGeneralException.
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.DeviceAuthSms.GetAuthInfo_All,
                        ERR_GENERAL,
                        e
                    );
            }
            finally
            {
                // Runs on success and on every rethrow, so entry and exit traces always pair up.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Api,
                    SrvcTrace.TraceOutString()
                );
            }

            // Reached only when no exception was thrown; every error path leaves by a throw from a
            // catch block.
            return result;
        } // GetAuthInfo()

        /// <summary>
        /// Get all the SMS authentication information
        /// about all the devices that the specified user can access.
        /// </summary>
        /// <param name="i_userId">User ID</param>
        /// <returns>List of SMS authentication information</returns>
        public List<SmsAuthInfo> GetAuthInfo(long i_userId)
        {
            // Same flow as the unfiltered overload, but only rows whose UserId equals i_userId are
            // returned.
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Api,
                SrvcTrace.TraceInString()
            );

            List<SmsAuthInfo> result = new List<SmsAuthInfo>();
            try
            {
                m_logger.MethodEnter("GetAuthInfo");

                List<SmsAuthInfoBuffer> authInfoBufferList = new List<SmsAuthInfoBuffer>();

                // The id is sent as a typed BIGINT parameter rather than built into the SQL text;
                // its name must match @UserId in the query.
                SqlParameter[] parameters = 
                {
                    new SqlParameter(SQL_PARM_USERID, SqlDbType.BigInt)
                };

                parameters[0].Value = i_userId;

                SmsAuthInfoBuffer lineAuthBuffer = null;

                // A user with no stored rows gives an empty reader, so the method returns an empty
                // list.
                using (SqlDataReader rdr =
                            SqlHelper.ExecuteReader(
                             SqlHelper.SQL_CONNECTION_NAME,
                             CommandType.Text,
                             SQL_GETAUTHINFO_ALL_FOR_A_USER,
                             parameters
                             )
                      )
                {
                    // One row per device the user has a stored SMS password for; the column order
                    // is the same as in the unfiltered query.
                    while (rdr.Read())
                    {
                        byte[] passowrdCode = new byte[rdr.GetSqlBytes(2).Length];
                        byte[] passwordVector = new byte[rdr.GetSqlBytes(3).Length];

                        //It is a binarry.
                        rdr.GetBytes(2, 0, passowrdCode, 0, passowrdCode.Length);
                        rdr.GetBytes(3, 0, passwordVector, 0, passwordVector.Length);

                        lineAuthBuffer = new SmsAuthInfoBuffer(
                         rdr.GetInt64(0),
                         rdr.GetInt64(1),
                         passowrdCode,
                         passwordVector
                        );

                        authInfoBufferList.Add(lineAuthBuffer);

                        passowrdCode = null;
                        passwordVector = null;
                    }
                }

                // As in the other list overload, decryption starts only after the reader is
                // disposed, and any single failure fails the whole call.
                foreach (SmsAuthInfoBuffer buffer in authInfoBufferList)
                {
                    result.Add(buffer.GetSmsAuthInfo());
                }
            }
            catch (SqlException e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );
                // This overload reports its failures under ApiCode.DeviceAuthSms.GetAuthInfo,
                // while the unfiltered one uses GetAuthInfo_All.
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.DeviceAuthSms.GetAuthInfo,
                        ERR_MSG_DATABASE,
                        e
                    );
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.DeviceAuthSms.GetAuthInfo,
                        ERR_GENERAL,
                        e
                    );
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Api,
                    SrvcTrace.TraceOutString()
                );
            }

            // A list is returned even when empty; callers should test Count rather than null.
            return result;
        }

        /// <summary>
        /// Get the SMS authentication information of the specified device for the specified user.
        /// </summary>
        /// <param name="i_userId">User ID</param>
        /// <param name="i_deviceId">Device ID</param>
        /// <returns>Authentication information</returns>
        public SmsAuthInfo GetAuthInfo(long i_userId, long i_deviceId)
        {
            SrvcTrace.WriteLine(
                SrvcTrace.TraceLevel.Api,
                SrvcTrace.TraceInString()
            );

            // Stays null unless a row is found and decrypted, which is how the method reports a
            // missing entry.
            SmsAuthInfo result = null;
            SmsAuthInfoBuffer authInfoBuffer = null;

            try
            {
                m_logger.MethodEnter("GetAuthInfo");

                SqlParameter[] parameters = 
                {
                    new SqlParameter(SQL_PARM_USERID, SqlDbType.BigInt),
                    new SqlParameter(SQL_PARM_DEVICEID, SqlDbType.BigInt)
                };

                // Both ids must match, and the query also needs a matching DamUseNowAuthentication
                // row for the same user and device. Otherwise the reader is empty, even if
                // DamAuthSetSms holds a row.
                parameters[0].Value = i_userId;
                parameters[1].Value = i_deviceId;

                using (SqlDataReader rdr =
                            SqlHelper.ExecuteReader(
                             SqlHelper.SQL_CONNECTION_NAME,
                             CommandType.Text,
                             SQL_GETAUTHINFO_OF_A_DEVICE_FOR_A_USER,
                             parameters
                             )
                      )
                {
                    // Only the first row is read; if several rows matched the join, the others are
                    // ignored.
                    if (rdr.Read())
                    {
                        byte[] passowrdCode = new byte[rdr.GetSqlBytes(2).Length];
                        byte[] passwordVector = new byte[rdr.GetSqlBytes(3).Length];

                        //It is a binarry.
                        rdr.GetBytes(2, 0, passowrdCode, 0, passowrdCode.Length);
                        rdr.GetBytes(3, 0, passwordVector, 0, passwordVector.Length);

                        // The buffer is held in a variable declared outside the using block, so
                        // decryption can wait until the reader is closed.
                        authInfoBuffer = new SmsAuthInfoBuffer(
                         rdr.GetInt64(0),
                         rdr.GetInt64(1),
                         passowrdCode,
                         passwordVector
                        );

                        passowrdCode = null;
                        passwordVector = null;
                    }
                    else
                    {
                        //It SMS ,there should be 1 authenticaiton information 
                        //for 1 user. 
                        m_logger.Error("GetAuthInfo","smsAuthInfo is not found.");
                        // The no-row case is logged as an error but does not throw; it leads to a
                        // null return.
                        authInfoBuffer = null;
                    }
                }

                // The null check separates "not found" from a decrypted result; decryption errors
                // propagate instead of yielding null.
                if (null != authInfoBuffer)
                {
                    result = authInfoBuffer.GetSmsAuthInfo();
                }
                else
                {
                    result = null;
                }
            }
            catch (SqlException e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.DeviceAuthSms.GetAuthInfo_iUserId,
                        ERR_MSG_DATABASE,
                        e
                    );
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );
                // Every non-SQL failure here is reported under GetAuthInfo_iUserId, the same code
                // used for database failures in this method.
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.DeviceAuthSms.GetAuthInfo_iUserId,
                        ERR_GENERAL,
                        e
                    );
            }
            finally
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Api,
                    SrvcTrace.TraceOutString()
                );
            }

            // Null when no matching row was found; otherwise the decrypted entry for the user and
            // device.
            return result;
        }

        /// <summary>
        /// Set the SMS authentication information.
        /// </summary>
        /// <param name="i_smsAuthInfo">Authentication information</param>
        public void SetAuthInfo(SmsAuthInfo i_smsAuthInfo)
        {
            // Unlike the read methods, the entry trace is inside the try, so its failures are
            // wrapped as well.
            try
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Api,
                    SrvcTrace.TraceInString()
                );

                m_logger.MethodEnter("SetAuthInfo");

                // A null argument is rejected before any database work is done. The
                // ArgumentNullException thrown here is caught below and reaches the caller wrapped
                // in SrvcGeneralException.
                if (null == i_smsAuthInfo)
                {
                    m_logger.Error("SetAuthInfo", "i_smsAuthInfo is null.");

                    throw new ArgumentNullException();
                }

                // The parameter names must match those in SQL_SET_AUTHINFO_SMS. The two binary
                // values are sent as VarBinary, matching how the readers copy them back as bytes.
                SqlParameter[] parameters = 
                {
                    new SqlParameter(SQL_PARM_USERID, SqlDbType.BigInt),
                    new SqlParameter(SQL_PARM_DEVICEID, SqlDbType.BigInt),
                    new SqlParameter(SQL_PARM_PASSWORD_CODE, SqlDbType.VarBinary),
                    new SqlParameter(SQL_PARM_PASSWORD_VECTOR, SqlDbType.VarBinary)
                };
                parameters[0].Value = i_smsAuthInfo.UserId;
                // TargetId on the model is stored in the DeviceId column; the readers pass
                // DeviceId back as the second constructor argument of SmsAuthInfo.
                parameters[1].Value = i_smsAuthInfo.TargetId;
                // The password is encrypted before it is stored; the resulting Data and
                // InitialVector must be saved as a pair because GetSmsAuthInfo needs both to
                // decrypt.
                SymmetricEncryptedData data =
                AuthInfoCryptography.Instance.Encrypt(i_smsAuthInfo.Password);
                parameters[2].Value = data.Data;
                parameters[3].Value = data.InitialVector;

                // The statement updates the row if one exists for this user and device, and
                // inserts one otherwise. Exactly one affected row is treated as success; any other
                // count counts as failure.
                if (1 != SqlHelper.ExecuteNonQuery(
                                   SqlHelper.SQL_CONNECTION_NAME,
                                   CommandType.Text,
                                   SQL_SET_AUTHINFO_SMS,
                                   parameters
                                  )
                   )
                {
                    m_logger.Error("SetAuthInfo", "ExecuteNonQuery Error.");
                    // This exception is caught by the general handler below and reaches the caller
                    // as SrvcGeneralException, not as InvalidOperationException.
                    throw new InvalidOperationException(); // Whether the data may be changed.
                }
            }
            catch (SqlException e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );
                throw new SrvcDataBaseException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.DeviceAuthSms.SetAuthInfo,
                        ERR_MSG_DATABASE,
                        e
                    );
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(e)
                );
                // Argument, row-count and encryption failures all end up here under
                // ApiCode.DeviceAuthSms.SetAuthInfo.
                throw new SrvcGeneralException(
                        ModuleErrId.SqlServerDal,
                        ApiCode.DeviceAuthSms.SetAuthInfo,
                        ERR_GENERAL,
                        e
                    );
            }
            finally
            {
                // The exit trace is written whether the write succeeded or one of the wrapped
                // exceptions is being thrown.
                SrvcTrace.WriteLine(
                    SrvcTrace.TraceLevel.Api,
                    SrvcTrace.TraceOutString()
                );
            }
        }
        #endregion
    }
}
