// The contract of the upgrade web service (svcutil style), as ServiceSoapClient.cs calls it. The
// service's namespace is not known here; this one is shared with the stand-in in stubs/Website.
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;

namespace digiCardResort.digiCentral.Website {
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[ServiceContract(Namespace="http://tempuri.org/", ConfigurationName="digiCardResort.digiCentral.Website.ServiceSoap")]
	public interface ServiceSoap {
		
		[OperationContract(Action="http://tempuri.org/IsApplicationUpgradeAvailable", ReplyAction="*")]
		IsApplicationUpgradeAvailableResponse IsApplicationUpgradeAvailable(IsApplicationUpgradeAvailableRequest request);
		
		[OperationContract(Action="http://tempuri.org/IsApplicationUpgradeAvailable", ReplyAction="*")]
		Task<IsApplicationUpgradeAvailableResponse> IsApplicationUpgradeAvailableAsync(IsApplicationUpgradeAvailableRequest request);
		
		[OperationContract(Action="http://tempuri.org/GetApplicationUpgrade", ReplyAction="*")]
		GetApplicationUpgradeResponse GetApplicationUpgrade(GetApplicationUpgradeRequest request);
		
		[OperationContract(Action="http://tempuri.org/GetApplicationUpgrade", ReplyAction="*")]
		Task<GetApplicationUpgradeResponse> GetApplicationUpgradeAsync(GetApplicationUpgradeRequest request);
		
		[OperationContract(Action="http://tempuri.org/GetApplicationUpgradeChecksum", ReplyAction="*")]
		GetApplicationUpgradeChecksumResponse GetApplicationUpgradeChecksum(GetApplicationUpgradeChecksumRequest request);
		
		[OperationContract(Action="http://tempuri.org/GetApplicationUpgradeChecksum", ReplyAction="*")]
		Task<GetApplicationUpgradeChecksumResponse> GetApplicationUpgradeChecksumAsync(GetApplicationUpgradeChecksumRequest request);
		
		[OperationContract(Action="http://tempuri.org/IsFirmwareUpgradeAvailable", ReplyAction="*")]
		IsFirmwareUpgradeAvailableResponse IsFirmwareUpgradeAvailable(IsFirmwareUpgradeAvailableRequest request);
		
		[OperationContract(Action="http://tempuri.org/IsFirmwareUpgradeAvailable", ReplyAction="*")]
		Task<IsFirmwareUpgradeAvailableResponse> IsFirmwareUpgradeAvailableAsync(IsFirmwareUpgradeAvailableRequest request);
		
		[OperationContract(Action="http://tempuri.org/GetFirmwareUpgrade", ReplyAction="*")]
		GetFirmwareUpgradeResponse GetFirmwareUpgrade(GetFirmwareUpgradeRequest request);
		
		[OperationContract(Action="http://tempuri.org/GetFirmwareUpgrade", ReplyAction="*")]
		Task<GetFirmwareUpgradeResponse> GetFirmwareUpgradeAsync(GetFirmwareUpgradeRequest request);
		
		[OperationContract(Action="http://tempuri.org/GetFirmwareFilename", ReplyAction="*")]
		GetFirmwareFilenameResponse GetFirmwareFilename(GetFirmwareFilenameRequest request);
		
		[OperationContract(Action="http://tempuri.org/GetFirmwareFilename", ReplyAction="*")]
		Task<GetFirmwareFilenameResponse> GetFirmwareFilenameAsync(GetFirmwareFilenameRequest request);
	}
	
	[MessageContract(IsWrapped=false)]
	public partial class IsApplicationUpgradeAvailableRequest {
		
		[MessageBodyMember(Name="IsApplicationUpgradeAvailable", Namespace="http://tempuri.org/", Order=0)]
		public IsApplicationUpgradeAvailableRequestBody Body;
	}
	
	[DataContract(Namespace="http://tempuri.org/")]
	public partial class IsApplicationUpgradeAvailableRequestBody {
		
		[DataMember(EmitDefaultValue=false, Order=0)]
		public string applicationTitle;
		
		[DataMember(Order=1)]
		public byte major;
		
		[DataMember(Order=2)]
		public byte minor;
	}
	
	[MessageContract(IsWrapped=false)]
	public partial class IsApplicationUpgradeAvailableResponse {
		
		[MessageBodyMember(Name="IsApplicationUpgradeAvailableResponse", Namespace="http://tempuri.org/", Order=0)]
		public IsApplicationUpgradeAvailableResponseBody Body;
	}
	
	[DataContract(Namespace="http://tempuri.org/")]
	public partial class IsApplicationUpgradeAvailableResponseBody {
		
		[DataMember(Order=0)]
		public bool IsApplicationUpgradeAvailableResult;
	}
	
	[MessageContract(IsWrapped=false)]
	public partial class GetApplicationUpgradeRequest {
		
		[MessageBodyMember(Name="GetApplicationUpgrade", Namespace="http://tempuri.org/", Order=0)]
		public GetApplicationUpgradeRequestBody Body;
	}
	
	[DataContract(Namespace="http://tempuri.org/")]
	public partial class GetApplicationUpgradeRequestBody {
		
		[DataMember(EmitDefaultValue=false, Order=0)]
		public string applicationTitle;
		
		[DataMember(Order=1)]
		public byte major;
		
		[DataMember(Order=2)]
		public byte minor;
	}
	
	[MessageContract(IsWrapped=false)]
	public partial class GetApplicationUpgradeResponse {
		
		[MessageBodyMember(Name="GetApplicationUpgradeResponse", Namespace="http://tempuri.org/", Order=0)]
		public GetApplicationUpgradeResponseBody Body;
	}
	
	[DataContract(Namespace="http://tempuri.org/")]
	public partial class GetApplicationUpgradeResponseBody {
		
		[DataMember(EmitDefaultValue=false, Order=0)]
		public string GetApplicationUpgradeResult;
		
		[DataMember(Order=1)]
		public byte newMajor;
		
		[DataMember(Order=2)]
		public byte newMinor;
	}
	
	[MessageContract(IsWrapped=false)]
	public partial class GetApplicationUpgradeChecksumRequest {
		
		[MessageBodyMember(Name="GetApplicationUpgradeChecksum", Namespace="http://tempuri.org/", Order=0)]
		public GetApplicationUpgradeChecksumRequestBody Body;
	}
	
	[DataContract(Namespace="http://tempuri.org/")]
	public partial class GetApplicationUpgradeChecksumRequestBody {
		
		[DataMember(EmitDefaultValue=false, Order=0)]
		public string applicationTitle;
		
		[DataMember(Order=1)]
		public byte major;
		
		[DataMember(Order=2)]
		public byte minor;
	}
	
	[MessageContract(IsWrapped=false)]
	public partial class GetApplicationUpgradeChecksumResponse {
		
		[MessageBodyMember(Name="GetApplicationUpgradeChecksumResponse", Namespace="http://tempuri.org/", Order=0)]
		public GetApplicationUpgradeChecksumResponseBody Body;
	}
	
	[DataContract(Namespace="http://tempuri.org/")]
	public partial class GetApplicationUpgradeChecksumResponseBody {
		
		[DataMember(EmitDefaultValue=false, Order=0)]
		public string GetApplicationUpgradeChecksumResult;
		
		[DataMember(Order=1)]
		public byte newMajor;
		
		[DataMember(Order=2)]
		public byte newMinor;
		
		[DataMember(EmitDefaultValue=false, Order=3)]
		public string fileChecksum;
	}
	
	[MessageContract(IsWrapped=false)]
	public partial class IsFirmwareUpgradeAvailableRequest {
		
		[MessageBodyMember(Name="IsFirmwareUpgradeAvailable", Namespace="http://tempuri.org/", Order=0)]
		public IsFirmwareUpgradeAvailableRequestBody Body;
	}
	
	[DataContract(Namespace="http://tempuri.org/")]
	public partial class IsFirmwareUpgradeAvailableRequestBody {
		
		[DataMember(EmitDefaultValue=false, Order=0)]
		public string serialNumber;
		
		[DataMember(Order=1)]
		public byte major;
		
		[DataMember(Order=2)]
		public byte minor;
		
		[DataMember(Order=3)]
		public char build;
		
		[DataMember(Order=4)]
		public byte languageMajor;
		
		[DataMember(Order=5)]
		public byte languageMinor;
	}
	
	[MessageContract(IsWrapped=false)]
	public partial class IsFirmwareUpgradeAvailableResponse {
		
		[MessageBodyMember(Name="IsFirmwareUpgradeAvailableResponse", Namespace="http://tempuri.org/", Order=0)]
		public IsFirmwareUpgradeAvailableResponseBody Body;
	}
	
	[DataContract(Namespace="http://tempuri.org/")]
	public partial class IsFirmwareUpgradeAvailableResponseBody {
		
		[DataMember(Order=0)]
		public bool IsFirmwareUpgradeAvailableResult;
	}
	
	[MessageContract(IsWrapped=false)]
	public partial class GetFirmwareUpgradeRequest {
		
		[MessageBodyMember(Name="GetFirmwareUpgrade", Namespace="http://tempuri.org/", Order=0)]
		public GetFirmwareUpgradeRequestBody Body;
	}
	
	[DataContract(Namespace="http://tempuri.org/")]
	public partial class GetFirmwareUpgradeRequestBody {
		
		[DataMember(EmitDefaultValue=false, Order=0)]
		public string serialNumber;
		
		[DataMember(Order=1)]
		public byte major;
		
		[DataMember(Order=2)]
		public byte minor;
		
		[DataMember(Order=3)]
		public char build;
		
		[DataMember(Order=4)]
		public byte languageMajor;
		
		[DataMember(Order=5)]
		public byte languageMinor;
	}
	
	[MessageContract(IsWrapped=false)]
	public partial class GetFirmwareUpgradeResponse {
		
		[MessageBodyMember(Name="GetFirmwareUpgradeResponse", Namespace="http://tempuri.org/", Order=0)]
		public GetFirmwareUpgradeResponseBody Body;
	}
	
	[DataContract(Namespace="http://tempuri.org/")]
	public partial class GetFirmwareUpgradeResponseBody {
		
		[DataMember(EmitDefaultValue=false, Order=0)]
		public byte[] GetFirmwareUpgradeResult;
	}
	
	[MessageContract(IsWrapped=false)]
	public partial class GetFirmwareFilenameRequest {
		
		[MessageBodyMember(Name="GetFirmwareFilename", Namespace="http://tempuri.org/", Order=0)]
		public GetFirmwareFilenameRequestBody Body;
	}
	
	[DataContract(Namespace="http://tempuri.org/")]
	public partial class GetFirmwareFilenameRequestBody {
		
		[DataMember(EmitDefaultValue=false, Order=0)]
		public string serialNumber;
		
		[DataMember(Order=1)]
		public byte major;
		
		[DataMember(Order=2)]
		public byte minor;
		
		[DataMember(Order=3)]
		public char build;
		
		[DataMember(Order=4)]
		public byte languageMajor;
		
		[DataMember(Order=5)]
		public byte languageMinor;
	}
	
	[MessageContract(IsWrapped=false)]
	public partial class GetFirmwareFilenameResponse {
		
		[MessageBodyMember(Name="GetFirmwareFilenameResponse", Namespace="http://tempuri.org/", Order=0)]
		public GetFirmwareFilenameResponseBody Body;
	}
	
	[DataContract(Namespace="http://tempuri.org/")]
	public partial class GetFirmwareFilenameResponseBody {
		
		[DataMember(EmitDefaultValue=false, Order=0)]
		public string GetFirmwareFilenameResult;
	}
}
