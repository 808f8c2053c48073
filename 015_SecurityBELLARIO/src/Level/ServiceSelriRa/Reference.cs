namespace Level.ServiceSelriRa {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class VerifyCredentials_UserIdResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="VerifyCredentials_UserIdResponse", Namespace="http://win.selrira.example/SecurityService/", Order=0)]
        public Level.ServiceSelriRa.VerifyCredentials_UserIdResponseBody Body;
        
        public VerifyCredentials_UserIdResponse() {
        }
        
        public VerifyCredentials_UserIdResponse(Level.ServiceSelriRa.VerifyCredentials_UserIdResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://win.selrira.example/SecurityService/")]
    public partial class VerifyCredentials_UserIdResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public byte VerifyCredentials_UserIdResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string RegistrationCode;
        
        public VerifyCredentials_UserIdResponseBody() {
        }
        
        public VerifyCredentials_UserIdResponseBody(byte VerifyCredentials_UserIdResult, string RegistrationCode) {
            this.VerifyCredentials_UserIdResult = VerifyCredentials_UserIdResult;
            this.RegistrationCode = RegistrationCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SameLevelRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SameLevel", Namespace="http://win.selrira.example/SecurityService/", Order=0)]
        public Level.ServiceSelriRa.SameLevelRequestBody Body;
        
        public SameLevelRequest() {
        }
        
        public SameLevelRequest(Level.ServiceSelriRa.SameLevelRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://win.selrira.example/SecurityService/")]
    public partial class SameLevelRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Output1;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Output2;
        
        public SameLevelRequestBody() {
        }
        
        public SameLevelRequestBody(string Output1, string Output2) {
            this.Output1 = Output1;
            this.Output2 = Output2;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SameLevelResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SameLevelResponse", Namespace="http://win.selrira.example/SecurityService/", Order=0)]
        public Level.ServiceSelriRa.SameLevelResponseBody Body;
        
        public SameLevelResponse() {
        }
        
        public SameLevelResponse(Level.ServiceSelriRa.SameLevelResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://win.selrira.example/SecurityService/")]
    public partial class SameLevelResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Output1;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Output2;
        
        public SameLevelResponseBody() {
        }
        
        public SameLevelResponseBody(string Output1, string Output2) {
            this.Output1 = Output1;
            this.Output2 = Output2;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class Service1SoapClient : System.ServiceModel.ClientBase<Level.ServiceSelriRa.Service1Soap>, Level.ServiceSelriRa.Service1Soap {
        
        public Service1SoapClient() {
        }
        
        public Service1SoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public Service1SoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service1SoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service1SoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Level.ServiceSelriRa.HelloWorldResponse Level.ServiceSelriRa.Service1Soap.HelloWorld(Level.ServiceSelriRa.HelloWorldRequest request) {
            return base.Channel.HelloWorld(request);
        }
        
        public string HelloWorld() {
            Level.ServiceSelriRa.HelloWorldRequest inValue = new Level.ServiceSelriRa.HelloWorldRequest();
            inValue.Body = new Level.ServiceSelriRa.HelloWorldRequestBody();
            Level.ServiceSelriRa.HelloWorldResponse retVal = ((Level.ServiceSelriRa.Service1Soap)(this)).HelloWorld(inValue);
            return retVal.Body.HelloWorldResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Level.ServiceSelriRa.CalculateActivationCodeResponse Level.ServiceSelriRa.Service1Soap.CalculateActivationCode(Level.ServiceSelriRa.CalculateActivationCodeRequest request) {
            return base.Channel.CalculateActivationCode(request);
        }
        
        public bool CalculateActivationCode(string KeyID, string SerialNumber, byte ApplicationType, ref string ActCodeHex) {
            Level.ServiceSelriRa.CalculateActivationCodeRequest inValue = new Level.ServiceSelriRa.CalculateActivationCodeRequest();
            inValue.Body = new Level.ServiceSelriRa.CalculateActivationCodeRequestBody();
            inValue.Body.KeyID = KeyID;
            inValue.Body.SerialNumber = SerialNumber;
            inValue.Body.ApplicationType = ApplicationType;
            inValue.Body.ActCodeHex = ActCodeHex;
            Level.ServiceSelriRa.CalculateActivationCodeResponse retVal = ((Level.ServiceSelriRa.Service1Soap)(this)).CalculateActivationCode(inValue);
            ActCodeHex = retVal.Body.ActCodeHex;
            return retVal.Body.CalculateActivationCodeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Level.ServiceSelriRa.VerifyCredentialsResponse Level.ServiceSelriRa.Service1Soap.VerifyCredentials(Level.ServiceSelriRa.VerifyCredentialsRequest request) {
            return base.Channel.VerifyCredentials(request);
        }
        
        public byte VerifyCredentials(string Email, string Password, string KeyID, string SerialNumber, byte ApplicationId, string AppVersion, ref string RegistrationCode) {
            Level.ServiceSelriRa.VerifyCredentialsRequest inValue = new Level.ServiceSelriRa.VerifyCredentialsRequest();
            inValue.Body = new Level.ServiceSelriRa.VerifyCredentialsRequestBody();
            inValue.Body.Email = Email;
            inValue.Body.Password = Password;
            inValue.Body.KeyID = KeyID;
            inValue.Body.SerialNumber = SerialNumber;
            inValue.Body.ApplicationId = ApplicationId;
            inValue.Body.AppVersion = AppVersion;
            inValue.Body.RegistrationCode = RegistrationCode;
            Level.ServiceSelriRa.VerifyCredentialsResponse retVal = ((Level.ServiceSelriRa.Service1Soap)(this)).VerifyCredentials(inValue);
            RegistrationCode = retVal.Body.RegistrationCode;
            return retVal.Body.VerifyCredentialsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Level.ServiceSelriRa.VerifyCredentials_UserIdResponse Level.ServiceSelriRa.Service1Soap.VerifyCredentials_UserId(Level.ServiceSelriRa.VerifyCredentials_UserIdRequest request) {
            return base.Channel.VerifyCredentials_UserId(request);
        }
        
        public byte VerifyCredentials_UserId(System.Guid UserId, string KeyLabel, string SerialNumber, byte ApplicationId, string AppVersion, string Note, ref string RegistrationCode) {
            Level.ServiceSelriRa.VerifyCredentials_UserIdRequest inValue = new Level.ServiceSelriRa.VerifyCredentials_UserIdRequest();
            inValue.Body = new Level.ServiceSelriRa.VerifyCredentials_UserIdRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.KeyLabel = KeyLabel;
            inValue.Body.SerialNumber = SerialNumber;
            inValue.Body.ApplicationId = ApplicationId;
            inValue.Body.AppVersion = AppVersion;
            inValue.Body.Note = Note;
            inValue.Body.RegistrationCode = RegistrationCode;
            Level.ServiceSelriRa.VerifyCredentials_UserIdResponse retVal = ((Level.ServiceSelriRa.Service1Soap)(this)).VerifyCredentials_UserId(inValue);
            RegistrationCode = retVal.Body.RegistrationCode;
            return retVal.Body.VerifyCredentials_UserIdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Level.ServiceSelriRa.SameLevelResponse Level.ServiceSelriRa.Service1Soap.SameLevel(Level.ServiceSelriRa.SameLevelRequest request) {
            return base.Channel.SameLevel(request);
        }
        
        public void SameLevel(ref string Output1, ref string Output2) {
            Level.ServiceSelriRa.SameLevelRequest inValue = new Level.ServiceSelriRa.SameLevelRequest();
            inValue.Body = new Level.ServiceSelriRa.SameLevelRequestBody();
            inValue.Body.Output1 = Output1;
            inValue.Body.Output2 = Output2;
            Level.ServiceSelriRa.SameLevelResponse retVal = ((Level.ServiceSelriRa.Service1Soap)(this)).SameLevel(inValue);
            Output1 = retVal.Body.Output1;
            Output2 = retVal.Body.Output2;
        }
    }
}
