/*
 * Supplies the client-side pieces for calling a service over HTTP or HTTPS with a hand-built SAML
 * assertion in the SOAP header. ClientSamlHttpBinding builds a two-element channel stack, a
 * message encoder and an HTTP(S) transport, chosen from its constructor flags. Once attached to a
 * client, STSClientInspector adds a new SAMLToken header to each outgoing request when
 * SecurityHeader is set, copying its AssertionID into it. It also echoes each request and reply to
 * the console. SAMLToken writes its content only when the header is serialized: a WS-Security
 * timestamp valid for five minutes and a SAML 1.1 password-authentication assertion.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using System.ServiceModel.Dispatcher;
using System.IdentityModel.Tokens;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WLS.WLSAccess.ExtendingWCF
{
	/// <summary>
	/// ClientSamlWSHttpBindingのSamlトークンによる認証要求を処理するクラス
	/// </summary>
	public class ClientSamlHttpBinding : WSHttpBinding
	{
		private Boolean m_proxy;
		private Boolean m_mtom;
		private Boolean m_ssl;
		private Boolean m_keepalive;
		/// <summary>
		/// When set, this replaces the text or MTOM encoder that m_mtom would choose. Only the
		/// second constructor sets it.
		/// </summary>
		private MessageEncodingBindingElement m_customBindingElement;

		protected ClientSamlHttpBinding()
		{
		}
		/// <summary>
		/// i_timeout is in milliseconds, so 30000 gives a 30-second SendTimeout. The encoder is
		/// text unless i_mtom is true.
		/// </summary>
		public ClientSamlHttpBinding( Int32 i_timeout, Boolean i_proxy, Boolean i_mtom, Boolean i_ssl, Boolean i_keepalive ) : base( SecurityMode.Message )
		{
			this.SendTimeout = TimeSpan.FromMilliseconds( i_timeout );
			m_proxy = i_proxy;
			m_mtom  = i_mtom;
			m_ssl   = i_ssl;
			m_keepalive = i_keepalive;

		}
		/// <summary>
		/// m_mtom stays false here, but a non-null custom encoder takes precedence in
		/// CreateBindingElements anyway. A null one falls back to the text encoder.
		/// </summary>
		public ClientSamlHttpBinding( Int32 i_timeout, Boolean i_proxy, MessageEncodingBindingElement i_customBindingElement, Boolean i_ssl, Boolean i_keepalive ) : base( SecurityMode.Message )
		{
			this.SendTimeout = TimeSpan.FromMilliseconds( i_timeout );
			m_proxy = i_proxy;
			m_ssl   = i_ssl;
			m_keepalive = i_keepalive;
			m_customBindingElement = i_customBindingElement;
		}
		public override String Scheme
		{
			get
			{
				String retScheme = "http";
				// This follows m_ssl the same way CreateBindingElements picks the transport, so
				// the scheme and the transport agree.
				if( m_ssl )
				{
					retScheme = "https";
				}
				return retScheme;
			}
		}

		public override BindingElementCollection CreateBindingElements()
		{
			// The result holds exactly two elements, encoder first and transport last. WCF needs
			// the transport at the bottom of the stack, so swapping the two Add calls breaks
			// channel creation. No security element is added here; the SAML header is supplied by
			// STSClientInspector.
			BindingElementCollection bindingElements = new BindingElementCollection();

			HttpTransportBindingElement transportBindingElement = null;
			if( !m_ssl )
			{
				transportBindingElement = new HttpTransportBindingElement();
			}
			else
			{
				// CreateBindingElementsの際に、SSL通信で接続を行います。
				transportBindingElement =  new HttpsTransportBindingElement();
			}
			transportBindingElement.KeepAliveEnabled = m_keepalive;
			transportBindingElement.UseDefaultWebProxy = m_proxy;
			// Both limits are raised to Int32.MaxValue so large replies are not refused. WCF
			// requires them to be equal when the transport buffers messages.
			transportBindingElement.MaxBufferSize = Int32.MaxValue;
			transportBindingElement.MaxReceivedMessageSize = Int32.MaxValue;

			MessageEncodingBindingElement messageBindingElement = null;
			if( m_customBindingElement != null )
			{
				messageBindingElement = this.m_customBindingElement;
			}
			else if( m_mtom == false )
			{
				messageBindingElement = new TextMessageEncodingBindingElement()
				{
					MessageVersion = MessageVersion.Soap12WSAddressingAugust2004,
					WriteEncoding = System.Text.Encoding.UTF8
				};
			}
			else
			{
				// The MTOM branch uses the same SOAP 1.2 addressing version as the text branch but
				// caps its buffer at 655360 bytes.
				messageBindingElement = new MtomMessageEncodingBindingElement()
				{
					MessageVersion = MessageVersion.Soap12WSAddressingAugust2004,
					WriteEncoding = System.Text.Encoding.UTF8,
					MaxBufferSize = 655360
				};
			}

			bindingElements.Add( messageBindingElement );
			bindingElements.Add( transportBindingElement );
			return bindingElements;
		}
	}

	/// <summary>
	/// WS-SecurityにSAMLトークンを追加するクラス
	/// </summary>
	public class SAMLToken : MessageHeader
	{
		/// <summary>
		/// This stays empty until set, and it is written verbatim as the assertion's AssertionID
		/// attribute.
		/// </summary>
		private String assertionID = String.Empty;

		public SAMLToken()
		{
			
		}

		public String AssertionID
		{
			get { return this.assertionID; }
			set { this.assertionID = value; }
		}

		/// <summary>
		/// Name carries the o prefix and Namespace is empty. The prefix is bound by the xmlns
		/// attribute that OnWriteHeaderContents writes first.
		/// </summary>
		public override String Name
		{
			get { return "o:Security"; }
		}

		public override Boolean MustUnderstand
		{
			// Receivers are not required to process this header.
			get { return false; }
		}

		public override String Namespace
		{
			get { return ""; }
		}

		protected override void OnWriteHeaderContents( XmlDictionaryWriter writer, MessageVersion messageVersion )
		{
			// The method writes, in order, the prefix declaration, a Timestamp and an Assertion.
			// Each WriteStartElement has a matching WriteEndElement, so any added element must
			// keep the calls balanced.
			if( writer == null ) throw new ArgumentNullException( "writer" );

			// Namespace
			writer.WriteXmlnsAttribute( "o", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd" );
			// Created, Expires
			DateTime now = DateTime.Now;
			// Expires is five minutes after Created. For example, Created 10:00:00.000Z gives
			// Expires 10:05:00.000Z.
			DateTime then = now.AddMinutes( 5 );

			Guid guid = Guid.NewGuid();

			writer.WriteStartElement( "u:Timestamp" );
			writer.WriteAttributeString( "u:Id", "_0" );
			writer.WriteXmlnsAttribute( "u", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd" );
			writer.WriteStartElement( "u:Created" );
			// Timestamp values are UTC with milliseconds. IssueInstant and AuthenticationInstant
			// below use the same instant without milliseconds.
			writer.WriteValue( now.ToUniversalTime().ToString( "yyyy-MM-ddTHH:mm:ss.fffZ" ) );
			writer.WriteEndElement();
			writer.WriteStartElement( "u:Expires" );
			writer.WriteValue( then.ToUniversalTime().ToString( "yyyy-MM-ddTHH:mm:ss.fffZ" ) );
			writer.WriteEndElement();
			writer.WriteEndElement();

			// Assertion
			writer.WriteStartElement( "samlv11:Assertion" );
			// 固定になってしまっていたAssertionIDを変更できるようにSAML生成クラスを追加しました。
            writer.WriteAttributeString( "AssertionID", this.assertionID );
			writer.WriteAttributeString( "MajorVersion", "1" );
			writer.WriteAttributeString( "MinorVersion", "1" );
			writer.WriteAttributeString( "IssueInstant", now.ToUniversalTime().ToString( "yyyy-MM-ddTHH:mm:ssZ" ) );
			writer.WriteAttributeString( "Issuer", "" );
			writer.WriteAttributeString( "xmlns:samlv11", "urn:oasis:names:tc:SAML:1.0:assertion" );

			writer.WriteStartElement( "samlv11:AuthenticationStatement" );
			writer.WriteAttributeString( "AuthenticationMethod", "urn:oasis:names:tc:SAML:1.0:am:password" );
			writer.WriteAttributeString( "AuthenticationInstant", now.ToUniversalTime().ToString( "yyyy-MM-ddTHH:mm:ssZ" ) );

			writer.WriteStartElement( "samlv11:Subject" );

			writer.WriteStartElement( "samlv11:NameIdentifier" );
			writer.WriteAttributeString( "Format", "urn:oasis:names:tc:SAML:1.1:nameid-format:unspecified" );
			// The subject name is a fixed value and is not taken from any credential.
			writer.WriteValue( "GSS CLIENT" );
			writer.WriteEndElement();

			// This call and the two below close Subject, AuthenticationStatement and Assertion, in
			// that order.
			writer.WriteEndElement();

			writer.WriteEndElement();

			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// SAMLトークンをSOAPのヘッダに追加するクラス
	/// </summary>
	public class STSClientInspector : IClientMessageInspector
	{
		private bool m_securityHeader;
		private String assertionID;

		public STSClientInspector()
		{
		}

		public bool SecurityHeader
		{
			set{ m_securityHeader = value; }
			get{ return m_securityHeader; }
		}

		public String AssertionID
		{
			set{ assertionID = value; }
			get{ return assertionID; }
		}

		#region IClientMessageInspector メンバ

		public object BeforeSendRequest( ref Message request, IClientChannel channel )
		{
			if( request == null ) throw new ArgumentNullException( "request" );

			// A new SAMLToken is added per request only when SecurityHeader is true; otherwise the
			// message goes out unchanged. The header is added before the console dump, so the
			// printed message includes it.
			if( SecurityHeader )
			{
				SAMLToken st = new SAMLToken();
				st.AssertionID = this.assertionID;
				request.Headers.Add( st );
			}

			System.Console.WriteLine( "++++++++++ STSClientInspector.BeforeSendRequest ++++++++++" );
			System.Console.WriteLine( "{0}", request.ToString() );
			System.Console.WriteLine( "---------- STSClientInspector.BeforeSendRequest ----------" );

			// No correlation state is kept, so AfterReceiveReply receives null.
			return null;
		}

		public void AfterReceiveReply( ref Message reply, object correlationState )
		{
			if( reply == null ) throw new ArgumentNullException( "reply" );
			
			// The reply is only logged and is not changed.
			System.Console.WriteLine( "++++++++++ STSClientInspector.AfterReceiveReply ++++++++++" );
			System.Console.WriteLine( "{0}", reply.ToString() );
			System.Console.WriteLine( "---------- STSClientInspector.AfterReceiveReply ----------" );
		}

		#endregion
	}
}
