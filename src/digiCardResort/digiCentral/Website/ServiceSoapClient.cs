namespace digiCardResort.digiCentral.Website {
	[System.Diagnostics.DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	public class ServiceSoapClient : System.ServiceModel.ClientBase<ServiceSoap>, ServiceSoap {
		
		public ServiceSoapClient() {
		}
		
		public ServiceSoapClient(string endpointConfigurationName) : 
				base(endpointConfigurationName) {
		}
		
		public ServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
				base(endpointConfigurationName, remoteAddress) {
		}
		
		public ServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(endpointConfigurationName, remoteAddress) {
		}
		
		public ServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(binding, remoteAddress) {
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		digiCardResort.digiCentral.Website.IsApplicationUpgradeAvailableResponse digiCardResort.digiCentral.Website.ServiceSoap.IsApplicationUpgradeAvailable(digiCardResort.digiCentral.Website.IsApplicationUpgradeAvailableRequest request) {
			return base.Channel.IsApplicationUpgradeAvailable(request);
		}
		
		public bool IsApplicationUpgradeAvailable(string applicationTitle, byte major, byte minor) {
			digiCardResort.digiCentral.Website.IsApplicationUpgradeAvailableRequest inValue = new digiCardResort.digiCentral.Website.IsApplicationUpgradeAvailableRequest();
			inValue.Body = new digiCardResort.digiCentral.Website.IsApplicationUpgradeAvailableRequestBody();
			inValue.Body.applicationTitle = applicationTitle;
			inValue.Body.major = major;
			inValue.Body.minor = minor;
			digiCardResort.digiCentral.Website.IsApplicationUpgradeAvailableResponse retVal = ((digiCardResort.digiCentral.Website.ServiceSoap)(this)).IsApplicationUpgradeAvailable(inValue);
			return retVal.Body.IsApplicationUpgradeAvailableResult;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<digiCardResort.digiCentral.Website.IsApplicationUpgradeAvailableResponse> digiCardResort.digiCentral.Website.ServiceSoap.IsApplicationUpgradeAvailableAsync(digiCardResort.digiCentral.Website.IsApplicationUpgradeAvailableRequest request) {
			// Mono's WCF misreads the reply of a Task operation, so the synchronous one runs on a worker thread.
			return System.Threading.Tasks.Task.Run(() => base.Channel.IsApplicationUpgradeAvailable(request));
		}
		
		public System.Threading.Tasks.Task<digiCardResort.digiCentral.Website.IsApplicationUpgradeAvailableResponse> IsApplicationUpgradeAvailableAsync(string applicationTitle, byte major, byte minor) {
			digiCardResort.digiCentral.Website.IsApplicationUpgradeAvailableRequest inValue = new digiCardResort.digiCentral.Website.IsApplicationUpgradeAvailableRequest();
			inValue.Body = new digiCardResort.digiCentral.Website.IsApplicationUpgradeAvailableRequestBody();
			inValue.Body.applicationTitle = applicationTitle;
			inValue.Body.major = major;
			inValue.Body.minor = minor;
			return ((digiCardResort.digiCentral.Website.ServiceSoap)(this)).IsApplicationUpgradeAvailableAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		digiCardResort.digiCentral.Website.GetApplicationUpgradeResponse digiCardResort.digiCentral.Website.ServiceSoap.GetApplicationUpgrade(digiCardResort.digiCentral.Website.GetApplicationUpgradeRequest request) {
			return base.Channel.GetApplicationUpgrade(request);
		}
		
		public string GetApplicationUpgrade(string applicationTitle, byte major, byte minor, out byte newMajor, out byte newMinor) {
			digiCardResort.digiCentral.Website.GetApplicationUpgradeRequest inValue = new digiCardResort.digiCentral.Website.GetApplicationUpgradeRequest();
			inValue.Body = new digiCardResort.digiCentral.Website.GetApplicationUpgradeRequestBody();
			inValue.Body.applicationTitle = applicationTitle;
			inValue.Body.major = major;
			inValue.Body.minor = minor;
			digiCardResort.digiCentral.Website.GetApplicationUpgradeResponse retVal = ((digiCardResort.digiCentral.Website.ServiceSoap)(this)).GetApplicationUpgrade(inValue);
			newMajor = retVal.Body.newMajor;
			newMinor = retVal.Body.newMinor;
			return retVal.Body.GetApplicationUpgradeResult;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<digiCardResort.digiCentral.Website.GetApplicationUpgradeResponse> digiCardResort.digiCentral.Website.ServiceSoap.GetApplicationUpgradeAsync(digiCardResort.digiCentral.Website.GetApplicationUpgradeRequest request) {
			// Mono's WCF misreads the reply of a Task operation, so the synchronous one runs on a worker thread.
			return System.Threading.Tasks.Task.Run(() => base.Channel.GetApplicationUpgrade(request));
		}
		
		public System.Threading.Tasks.Task<digiCardResort.digiCentral.Website.GetApplicationUpgradeResponse> GetApplicationUpgradeAsync(string applicationTitle, byte major, byte minor) {
			digiCardResort.digiCentral.Website.GetApplicationUpgradeRequest inValue = new digiCardResort.digiCentral.Website.GetApplicationUpgradeRequest();
			inValue.Body = new digiCardResort.digiCentral.Website.GetApplicationUpgradeRequestBody();
			inValue.Body.applicationTitle = applicationTitle;
			inValue.Body.major = major;
			inValue.Body.minor = minor;
			return ((digiCardResort.digiCentral.Website.ServiceSoap)(this)).GetApplicationUpgradeAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		digiCardResort.digiCentral.Website.GetApplicationUpgradeChecksumResponse digiCardResort.digiCentral.Website.ServiceSoap.GetApplicationUpgradeChecksum(digiCardResort.digiCentral.Website.GetApplicationUpgradeChecksumRequest request) {
			return base.Channel.GetApplicationUpgradeChecksum(request);
		}
		
		public string GetApplicationUpgradeChecksum(string applicationTitle, byte major, byte minor, out byte newMajor, out byte newMinor, out string fileChecksum) {
			digiCardResort.digiCentral.Website.GetApplicationUpgradeChecksumRequest inValue = new digiCardResort.digiCentral.Website.GetApplicationUpgradeChecksumRequest();
			inValue.Body = new digiCardResort.digiCentral.Website.GetApplicationUpgradeChecksumRequestBody();
			inValue.Body.applicationTitle = applicationTitle;
			inValue.Body.major = major;
			inValue.Body.minor = minor;
			digiCardResort.digiCentral.Website.GetApplicationUpgradeChecksumResponse retVal = ((digiCardResort.digiCentral.Website.ServiceSoap)(this)).GetApplicationUpgradeChecksum(inValue);
			newMajor = retVal.Body.newMajor;
			newMinor = retVal.Body.newMinor;
			fileChecksum = retVal.Body.fileChecksum;
			return retVal.Body.GetApplicationUpgradeChecksumResult;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<digiCardResort.digiCentral.Website.GetApplicationUpgradeChecksumResponse> digiCardResort.digiCentral.Website.ServiceSoap.GetApplicationUpgradeChecksumAsync(digiCardResort.digiCentral.Website.GetApplicationUpgradeChecksumRequest request) {
			return base.Channel.GetApplicationUpgradeChecksumAsync(request);
		}
		
		public System.Threading.Tasks.Task<digiCardResort.digiCentral.Website.GetApplicationUpgradeChecksumResponse> GetApplicationUpgradeChecksumAsync(string applicationTitle, byte major, byte minor) {
			digiCardResort.digiCentral.Website.GetApplicationUpgradeChecksumRequest inValue = new digiCardResort.digiCentral.Website.GetApplicationUpgradeChecksumRequest();
			inValue.Body = new digiCardResort.digiCentral.Website.GetApplicationUpgradeChecksumRequestBody();
			inValue.Body.applicationTitle = applicationTitle;
			inValue.Body.major = major;
			inValue.Body.minor = minor;
			return ((digiCardResort.digiCentral.Website.ServiceSoap)(this)).GetApplicationUpgradeChecksumAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		digiCardResort.digiCentral.Website.IsFirmwareUpgradeAvailableResponse digiCardResort.digiCentral.Website.ServiceSoap.IsFirmwareUpgradeAvailable(digiCardResort.digiCentral.Website.IsFirmwareUpgradeAvailableRequest request) {
			return base.Channel.IsFirmwareUpgradeAvailable(request);
		}
		
		public bool IsFirmwareUpgradeAvailable(string serialNumber, byte major, byte minor, char build, byte languageMajor, byte languageMinor) {
			digiCardResort.digiCentral.Website.IsFirmwareUpgradeAvailableRequest inValue = new digiCardResort.digiCentral.Website.IsFirmwareUpgradeAvailableRequest();
			inValue.Body = new digiCardResort.digiCentral.Website.IsFirmwareUpgradeAvailableRequestBody();
			inValue.Body.serialNumber = serialNumber;
			inValue.Body.major = major;
			inValue.Body.minor = minor;
			inValue.Body.build = build;
			inValue.Body.languageMajor = languageMajor;
			inValue.Body.languageMinor = languageMinor;
			digiCardResort.digiCentral.Website.IsFirmwareUpgradeAvailableResponse retVal = ((digiCardResort.digiCentral.Website.ServiceSoap)(this)).IsFirmwareUpgradeAvailable(inValue);
			return retVal.Body.IsFirmwareUpgradeAvailableResult;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<digiCardResort.digiCentral.Website.IsFirmwareUpgradeAvailableResponse> digiCardResort.digiCentral.Website.ServiceSoap.IsFirmwareUpgradeAvailableAsync(digiCardResort.digiCentral.Website.IsFirmwareUpgradeAvailableRequest request) {
			return base.Channel.IsFirmwareUpgradeAvailableAsync(request);
		}
		
		public System.Threading.Tasks.Task<digiCardResort.digiCentral.Website.IsFirmwareUpgradeAvailableResponse> IsFirmwareUpgradeAvailableAsync(string serialNumber, byte major, byte minor, char build, byte languageMajor, byte languageMinor) {
			digiCardResort.digiCentral.Website.IsFirmwareUpgradeAvailableRequest inValue = new digiCardResort.digiCentral.Website.IsFirmwareUpgradeAvailableRequest();
			inValue.Body = new digiCardResort.digiCentral.Website.IsFirmwareUpgradeAvailableRequestBody();
			inValue.Body.serialNumber = serialNumber;
			inValue.Body.major = major;
			inValue.Body.minor = minor;
			inValue.Body.build = build;
			inValue.Body.languageMajor = languageMajor;
			inValue.Body.languageMinor = languageMinor;
			return ((digiCardResort.digiCentral.Website.ServiceSoap)(this)).IsFirmwareUpgradeAvailableAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		digiCardResort.digiCentral.Website.GetFirmwareUpgradeResponse digiCardResort.digiCentral.Website.ServiceSoap.GetFirmwareUpgrade(digiCardResort.digiCentral.Website.GetFirmwareUpgradeRequest request) {
			return base.Channel.GetFirmwareUpgrade(request);
		}
		
		public byte[] GetFirmwareUpgrade(string serialNumber, byte major, byte minor, char build, byte languageMajor, byte languageMinor) {
			digiCardResort.digiCentral.Website.GetFirmwareUpgradeRequest inValue = new digiCardResort.digiCentral.Website.GetFirmwareUpgradeRequest();
			inValue.Body = new digiCardResort.digiCentral.Website.GetFirmwareUpgradeRequestBody();
			inValue.Body.serialNumber = serialNumber;
			inValue.Body.major = major;
			inValue.Body.minor = minor;
			inValue.Body.build = build;
			inValue.Body.languageMajor = languageMajor;
			inValue.Body.languageMinor = languageMinor;
			digiCardResort.digiCentral.Website.GetFirmwareUpgradeResponse retVal = ((digiCardResort.digiCentral.Website.ServiceSoap)(this)).GetFirmwareUpgrade(inValue);
			return retVal.Body.GetFirmwareUpgradeResult;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<digiCardResort.digiCentral.Website.GetFirmwareUpgradeResponse> digiCardResort.digiCentral.Website.ServiceSoap.GetFirmwareUpgradeAsync(digiCardResort.digiCentral.Website.GetFirmwareUpgradeRequest request) {
			return base.Channel.GetFirmwareUpgradeAsync(request);
		}
		
		public System.Threading.Tasks.Task<digiCardResort.digiCentral.Website.GetFirmwareUpgradeResponse> GetFirmwareUpgradeAsync(string serialNumber, byte major, byte minor, char build, byte languageMajor, byte languageMinor) {
			digiCardResort.digiCentral.Website.GetFirmwareUpgradeRequest inValue = new digiCardResort.digiCentral.Website.GetFirmwareUpgradeRequest();
			inValue.Body = new digiCardResort.digiCentral.Website.GetFirmwareUpgradeRequestBody();
			inValue.Body.serialNumber = serialNumber;
			inValue.Body.major = major;
			inValue.Body.minor = minor;
			inValue.Body.build = build;
			inValue.Body.languageMajor = languageMajor;
			inValue.Body.languageMinor = languageMinor;
			return ((digiCardResort.digiCentral.Website.ServiceSoap)(this)).GetFirmwareUpgradeAsync(inValue);
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		digiCardResort.digiCentral.Website.GetFirmwareFilenameResponse digiCardResort.digiCentral.Website.ServiceSoap.GetFirmwareFilename(digiCardResort.digiCentral.Website.GetFirmwareFilenameRequest request) {
			return base.Channel.GetFirmwareFilename(request);
		}
		
		public string GetFirmwareFilename(string serialNumber, byte major, byte minor, char build, byte languageMajor, byte languageMinor) {
			digiCardResort.digiCentral.Website.GetFirmwareFilenameRequest inValue = new digiCardResort.digiCentral.Website.GetFirmwareFilenameRequest();
			inValue.Body = new digiCardResort.digiCentral.Website.GetFirmwareFilenameRequestBody();
			inValue.Body.serialNumber = serialNumber;
			inValue.Body.major = major;
			inValue.Body.minor = minor;
			inValue.Body.build = build;
			inValue.Body.languageMajor = languageMajor;
			inValue.Body.languageMinor = languageMinor;
			digiCardResort.digiCentral.Website.GetFirmwareFilenameResponse retVal = ((digiCardResort.digiCentral.Website.ServiceSoap)(this)).GetFirmwareFilename(inValue);
			return retVal.Body.GetFirmwareFilenameResult;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.Threading.Tasks.Task<digiCardResort.digiCentral.Website.GetFirmwareFilenameResponse> digiCardResort.digiCentral.Website.ServiceSoap.GetFirmwareFilenameAsync(digiCardResort.digiCentral.Website.GetFirmwareFilenameRequest request) {
			return base.Channel.GetFirmwareFilenameAsync(request);
		}
		
		public System.Threading.Tasks.Task<digiCardResort.digiCentral.Website.GetFirmwareFilenameResponse> GetFirmwareFilenameAsync(string serialNumber, byte major, byte minor, char build, byte languageMajor, byte languageMinor) {
			digiCardResort.digiCentral.Website.GetFirmwareFilenameRequest inValue = new digiCardResort.digiCentral.Website.GetFirmwareFilenameRequest();
			inValue.Body = new digiCardResort.digiCentral.Website.GetFirmwareFilenameRequestBody();
			inValue.Body.serialNumber = serialNumber;
			inValue.Body.major = major;
			inValue.Body.minor = minor;
			inValue.Body.build = build;
			inValue.Body.languageMajor = languageMajor;
			inValue.Body.languageMinor = languageMinor;
			return ((digiCardResort.digiCentral.Website.ServiceSoap)(this)).GetFirmwareFilenameAsync(inValue);
		}
	}
}
