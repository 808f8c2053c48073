namespace Level.ServiceSelriRa {
    using System.Runtime.Serialization;
    using System.ServiceModel;
    
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class HelloWorldRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="HelloWorld", Namespace="http://win.selrira.example/SecurityService/", Order=0)]
        public Level.ServiceSelriRa.HelloWorldRequestBody Body;
        
        public HelloWorldRequest() {
        }
        
        public HelloWorldRequest(Level.ServiceSelriRa.HelloWorldRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class CalculateActivationCodeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CalculateActivationCode", Namespace="http://win.selrira.example/SecurityService/", Order=0)]
        public Level.ServiceSelriRa.CalculateActivationCodeRequestBody Body;
        
        public CalculateActivationCodeRequest() {
        }
        
        public CalculateActivationCodeRequest(Level.ServiceSelriRa.CalculateActivationCodeRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://win.selrira.example/SecurityService/")]
    public class CalculateActivationCodeRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string KeyID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string SerialNumber;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public byte ApplicationType;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string ActCodeHex;
        
        public CalculateActivationCodeRequestBody() {
        }
        
        public CalculateActivationCodeRequestBody(string KeyID, string SerialNumber, byte ApplicationType, string ActCodeHex) {
            this.KeyID = KeyID;
            this.SerialNumber = SerialNumber;
            this.ApplicationType = ApplicationType;
            this.ActCodeHex = ActCodeHex;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class CalculateActivationCodeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CalculateActivationCodeResponse", Namespace="http://win.selrira.example/SecurityService/", Order=0)]
        public Level.ServiceSelriRa.CalculateActivationCodeResponseBody Body;
        
        public CalculateActivationCodeResponse() {
        }
        
        public CalculateActivationCodeResponse(Level.ServiceSelriRa.CalculateActivationCodeResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://win.selrira.example/SecurityService/")]
    public class CalculateActivationCodeResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public bool CalculateActivationCodeResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string ActCodeHex;
        
        public CalculateActivationCodeResponseBody() {
        }
        
        public CalculateActivationCodeResponseBody(bool CalculateActivationCodeResult, string ActCodeHex) {
            this.CalculateActivationCodeResult = CalculateActivationCodeResult;
            this.ActCodeHex = ActCodeHex;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class VerifyCredentialsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="VerifyCredentials", Namespace="http://win.selrira.example/SecurityService/", Order=0)]
        public Level.ServiceSelriRa.VerifyCredentialsRequestBody Body;
        
        public VerifyCredentialsRequest() {
        }
        
        public VerifyCredentialsRequest(Level.ServiceSelriRa.VerifyCredentialsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://win.selrira.example/SecurityService/")]
    public class VerifyCredentialsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Email;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Password;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string KeyID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string SerialNumber;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public byte ApplicationId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string AppVersion;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string RegistrationCode;
        
        public VerifyCredentialsRequestBody() {
        }
        
        public VerifyCredentialsRequestBody(string Email, string Password, string KeyID, string SerialNumber, byte ApplicationId, string AppVersion, string RegistrationCode) {
            this.Email = Email;
            this.Password = Password;
            this.KeyID = KeyID;
            this.SerialNumber = SerialNumber;
            this.ApplicationId = ApplicationId;
            this.AppVersion = AppVersion;
            this.RegistrationCode = RegistrationCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://win.selrira.example/SecurityService/")]
    public class VerifyCredentialsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public byte VerifyCredentialsResult;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string RegistrationCode;
        
        public VerifyCredentialsResponseBody() {
        }
        
        public VerifyCredentialsResponseBody(byte VerifyCredentialsResult, string RegistrationCode) {
            this.VerifyCredentialsResult = VerifyCredentialsResult;
            this.RegistrationCode = RegistrationCode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://win.selrira.example/SecurityService/")]
    public class VerifyCredentials_UserIdRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public System.Guid UserId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string KeyLabel;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string SerialNumber;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public byte ApplicationId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string AppVersion;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string Note;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string RegistrationCode;
        
        public VerifyCredentials_UserIdRequestBody() {
        }
        
        public VerifyCredentials_UserIdRequestBody(System.Guid UserId, string KeyLabel, string SerialNumber, byte ApplicationId, string AppVersion, string Note, string RegistrationCode) {
            this.UserId = UserId;
            this.KeyLabel = KeyLabel;
            this.SerialNumber = SerialNumber;
            this.ApplicationId = ApplicationId;
            this.AppVersion = AppVersion;
            this.Note = Note;
            this.RegistrationCode = RegistrationCode;
        }
    }
}
