using System.Collections.Generic;
using galvotor.Library.BaseModels;
using galvotor.Library.Enums;
using galvotor.Library.Interfaces;
using Newtonsoft.Json;

namespace galvotor.Library.Messages
{
	/// <summary>
	/// Envelope for a message used in communication between server and client
	/// when running in web version.
	/// </summary>
	public class CommunicationMessage
	{
		/// <summary>
		/// A list of incoming streams
		/// </summary>
		private List<CommunicationStreamHolder> communicationStreamHolders;

		/// <summary>
		/// The type we want to call to
		/// </summary>
		private string typeToCall;

		/// <summary>
		/// The method we want to be executed on the type object
		/// </summary>
		private string methodToCall;

		/// <summary>
		/// Whatever key value pairs is needed to call the object to do its job
		/// </summary>
		private List<dtoKeyValuePair<string, string>> keyValuePair;

		/// <summary>
		/// How should we call your object
		/// </summary>
		/// <value>
		/// The request mode.
		/// </value>
		private RequestModeEnum requestMode;

		/// <summary>
		/// A token of verification.
		/// </summary>
		private string token;

		/// <summary>
		/// Who sent the request actually
		/// </summary>
		private string id;

		/// <summary>
		/// The request id, this id will stay the same, but ussually the Id attribute above will change
		/// </summary>
		private string flowId;

		/// <summary>
		/// Holds messages if there are multiple messages in the envelope
		/// </summary>
		private List<CommunicationMessage> messages;

		/// <summary>
		/// Holds the next or previous index of the temporary grid in the server
		/// </summary>
		private string nextPreviousIndex;

		/// <summary>
		/// Holds the next or previous key of the temporary grid in the server
		/// </summary>
		private string nextPreviousKey;

		/// <summary>
		/// Holds the id of the subscriptionchannel (scopeid), in the communication server
		/// </summary>
		private string subscribedScopeId;

		/// <summary>
		/// Holds messages if there are multiple messages in the envelope.
		/// </summary>
		[JsonConverter(typeof(ConcreteTypeConverter<List<CommunicationMessage>>))]
		public List<CommunicationMessage> Messages
		{
			// The converter on this property reads into a concrete List<CommunicationMessage>.
			// Nested envelopes can contain further nested envelopes.
			get { return this.messages; }
			set { this.messages = value; }
		}

		/// <summary>
		/// Newtonsoft.Json ShouldSerialize convention: a null or empty list is left out of the
		/// JSON, so on reading it arrives as null rather than empty.
		/// </summary>
		public bool ShouldSerializeMessages()
		{
			return this.Messages != null && this.Messages.IsNotEmpty();
		}

		/// <summary>
		/// A list of incoming streams.
		/// </summary>
		public List<CommunicationStreamHolder> CommunicationStreamHolders
		{
			get { return this.communicationStreamHolders; }
			set { this.communicationStreamHolders = value; }
		}

		/// <summary>
		/// Same rule for stream holders: empty lists are not written, so receivers must handle
		/// null.
		/// </summary>
		public bool ShouldSerializeCommunicationStreamHolders()
		{
			return this.CommunicationStreamHolders != null && this.CommunicationStreamHolders.IsNotEmpty();
		}

		///<summary>
		///The type we want to call to.
		///</summary>
		public string TypeToCall
		{
			get { return this.typeToCall; }
			set { this.typeToCall = value; }
		}

		///<summary>
		///The method we want to be executed on the type object.
		///</summary>
		public string MethodToCall
		{
			get { return this.methodToCall; }
			set { this.methodToCall = value; }
		}

		///<summary>
		///Number of parameters the method takes
		///</summary>
		public int NumberOfParameters { get; set; }

		///<summary>
		///Whatever key value pairs is needed to call the object to do its job.
		///</summary>
		public List<dtoKeyValuePair<string, string>> KeyValuePair
		{
			get { return this.keyValuePair; }
			set { this.keyValuePair = value; }
		}

		/// <summary>
		/// Same rule for key/value pairs: an empty list is sent as absent.
		/// </summary>
		public bool ShouldSerializeKeyValuePair()
		{
			return this.KeyValuePair != null && this.KeyValuePair.IsNotEmpty();
		}

		/// <summary>
		/// How should we call your object.
		/// </summary>
		/// <value>
		/// The request mode.
		/// </value>
		public RequestModeEnum RequestMode
		{
			// Defaults to the enum's zero value when not set.
			get { return this.requestMode; }
			set { this.requestMode = value; }
		}

		///<summary>
		///A token of verification
		///</summary>
		public string Token
		{
			// Carried as given; this class does not check it.
			get { return this.token; }
			set { this.token = value; }
		}

		///<summary>
		///Who sent the request actually
		///</summary>
		public string Id
		{
			get { return this.id; }
			set { this.id = value; }
		}

		///<summary>
		///The request id, this id will stay the same, but ussually the Id attribute above will change
		///</summary>
		public string FlowId
		{
			// Correlate replies by FlowId, since Id can change between hops.
			get { return this.flowId; }
			set { this.flowId = value; }
		}

		/// <summary>
		/// Gets or sets the next or previous index of the temporary grid in the server
		/// Mainly used when running thru different info pages which should be displayed in a grid.
		/// </summary>
		/// <value>
		/// The next previous index.
		/// </value>
		public string NextPreviousIndex
		{
			// Index and key are kept as strings; nothing is parsed here.
			get { return nextPreviousIndex; }
			set { nextPreviousIndex = value; }
		}

		/// <summary>
		/// Gets or sets the next or previous key of the temporary grid in the server
		/// Mainly used when running thru different info pages which should be displayed in a grid
		/// using KeyValuePair as intersection.
		/// </summary>
		/// <value>
		/// The next previous key.
		/// </value>
		public string NextPreviousKey
		{
			get { return nextPreviousKey; }
			set { nextPreviousKey = value; }
		}

		/// <summary>
		/// Gets or sets the id of the subscriptionchannel (scopeid), in the communication server
		/// </summary>
		/// <value>
		/// The id of the subscribed scope.
		/// </value>
		public string SubscribedScopeId
		{
			get { return this.subscribedScopeId; }
			set { this.subscribedScopeId = value; }
		}

		/// <summary>
		/// Gets or sets the type of the resolver.
		/// This can be 'space', 'field', 'splitter'
		/// allowing highlighting of the resolver in the client
		/// </summary>
		/// <value>
		/// The type of the resolver.
		/// </value>
		public ResolverTypeEnum? ResolverType { get; set; }

		/// <summary>
		/// The name of the item the message is to resolve
		/// Name of a Space, UIHandlingFieldName, or SplitterCode
		/// </summary>
		/// <value>The resolver.</value>
		public string ResolverTypeContent { get; set; }

		/// <summary>
		/// Gets or sets the menu level of the message
		/// </summary>
		/// <value>
		/// The menu level.
		/// </value>
		public int? MenuLevel { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [do not relay].
		/// </summary>
		/// <value><c>true</c> if [do not relay]; otherwise, <c>false</c>.</value>
		public bool DoNotRelay { get; set; }

		/// <summary>
		/// Gets or sets the navigate to URL.
		/// </summary>
		/// <value>
		/// The navigate to URL.
		/// </value>
		public string NavigateToUrl { get; set; }
	}
}
