/*
 * Wraps XmlSerializer so that subclasses can turn a typed object into an XML memory stream and
 * read such XML back from either a stream or a byte array. Both Deserialize overloads parse
 * through the reader from createSafeReader, which refuses DTDs and resolves no external resources.
 * Each method logs a failure through SrvcTrace. It then turns InvalidOperationException into
 * SrvcSerializeException and rethrows any other exception unchanged, so callers see one exception
 * type for bad XML or unmappable types.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.FileAccess
{
    public class DamXmlSerializer
    {
        /// <summary>
        /// Starts tracing for this type as soon as an instance exists, before any of its methods
        /// can write error lines.
        /// </summary>
        public DamXmlSerializer()
        {
            // デバッグ開始
            SrvcTrace.TraceStart(typeof(DamXmlSerializer), Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// XML デシリアライズ
        /// </summary>
        /// <typeparam name="T">
        /// 型
        /// </typeparam>
        /// <param name="i_streamXml">
        /// 保存先StreamXML
        /// </param>
        /// <param name="io_dataClass">
        /// データクラス
        /// </param>
        /// <exception cref="SrvcSerializeException">
        /// デシリアライズに失敗したら発生
        /// </exception>
        protected void Deserialize<T>(System.IO.Stream i_streamXml, ref T io_dataClass)
        {
            // The result reaches io_dataClass only when deserialization completes; on any
            // exception the caller's variable keeps its earlier value.
            try
            {
                // Xmlのデシリアライズ
                System.Xml.Serialization.XmlSerializer serializer =
                    new System.Xml.Serialization.XmlSerializer(typeof(T));

                // XmlSerializer reports malformed XML, a root element that does not match T, or a
                // DOCTYPE refused by the safe reader as InvalidOperationException, which the first
                // catch maps to SrvcSerializeException.
                io_dataClass = (T)serializer.Deserialize(createSafeReader(i_streamXml));
            }
            catch (InvalidOperationException here)
            {
                // デバッグ出力
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(here));

                // Xmlファイル異常
                throw new SrvcSerializeException();
            }
            catch (Exception here)
            {
                // デバッグ出力
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(here));

                // 再スロー
                throw;
            }
        }


        /// <summary>
        /// XML デシリアライズ
        /// </summary>
        /// <typeparam name="T">
        /// 型
        /// </typeparam>
        /// <param name="i_streamXml">
        /// 保存先StreamXML
        /// </param>
        /// <param name="io_dataClass">
        /// データクラス
        /// </param>
        /// <exception cref="SrvcSerializeException">
        /// デシリアライズに失敗したら発生
        /// </exception>
        protected void Deserialize<T>(byte[] i_streamXml, ref T io_dataClass)
        {
            // Same path as the stream overload; the byte array is wrapped in a MemoryStream, so
            // parsing starts at its first byte.
            try
            {
                // Xmlのデシリアライズ
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                io_dataClass = (T)serializer.Deserialize(createSafeReader(new MemoryStream(i_streamXml)));
            }
            catch (InvalidOperationException here)
            {
                // デバッグ出力
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(here));

                // Xmlファイル異常
                throw new SrvcSerializeException();
            }
            catch (Exception here)
            {
                // デバッグ出力
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(here));

                // 再スロー
                throw;
            }
        }

        /// <summary>
        /// XML シリアライズ
        /// </summary>
        /// <typeparam name="T">
        /// 型
        /// </typeparam>
        /// <param name="i_dataClass">
        /// データクラス
        /// </param>
        /// <returns>
        /// StreamXML
        /// </returns>
        protected Stream Serialize<T>(T i_dataClass)
        {
            // シリアライズストリーム
            MemoryStream streamXml = new MemoryStream();

            // The MemoryStream is created before the try and is handed back only when
            // serialization succeeds.
            try
            {
                // The XmlSerializer constructor throws InvalidOperationException when T cannot be
                // mapped to XML, so that case also becomes SrvcSerializeException.
                XmlSerializer serializer =
                    new XmlSerializer(typeof(T));
                // Xmlへのシリアライズ
                serializer.Serialize(streamXml, i_dataClass);

                // 読み込みポジションを先頭にする
                streamXml.Seek(0, SeekOrigin.Begin);

            }
            catch (InvalidOperationException here)
            {
                // デバッグ出力
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(here));

                // Dataクラス異常
                throw new SrvcSerializeException();
            }
            catch (Exception here)
            {
                // デバッグ出力
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(here));

                // 再スロー
                throw;
            }

            // The stream has been rewound to position 0 so the caller can read it straight away;
            // the caller owns it and must dispose it.
            return streamXml;
        }

        /// <summary>
        /// DTD・外部エンティティを処理しないXmlReaderを生成する
        /// </summary>
        /// <param name="i_stream">入力ストリーム</param>
        /// <returns>XmlReader</returns>
        private static XmlReader createSafeReader(Stream i_stream)
        {
            // Prohibit makes the reader throw on any DOCTYPE, and a null XmlResolver means no
            // external entity or schema is fetched, so the content comes from the given stream
            // alone.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;

            // CloseInput keeps its default of false, so reading never closes the caller's stream
            // and closing it stays the caller's job.
            return XmlReader.Create(i_stream, settings);
        }
    }
}
