namespace Level.ServiceSelriRa {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://win.selrira.example/SecurityService/", ConfigurationName="ServiceSelriRa.Service1Soap")]
    public interface Service1Soap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://win.selrira.example/SecurityService/HelloWorld", ReplyAction="*")]
        Level.ServiceSelriRa.HelloWorldResponse HelloWorld(Level.ServiceSelriRa.HelloWorldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://win.selrira.example/SecurityService/CalculateActivationCode", ReplyAction="*")]
        Level.ServiceSelriRa.CalculateActivationCodeResponse CalculateActivationCode(Level.ServiceSelriRa.CalculateActivationCodeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://win.selrira.example/SecurityService/VerifyCredentials", ReplyAction="*")]
        Level.ServiceSelriRa.VerifyCredentialsResponse VerifyCredentials(Level.ServiceSelriRa.VerifyCredentialsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://win.selrira.example/SecurityService/VerifyCredentials_UserId", ReplyAction="*")]
        Level.ServiceSelriRa.VerifyCredentials_UserIdResponse VerifyCredentials_UserId(Level.ServiceSelriRa.VerifyCredentials_UserIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://win.selrira.example/SecurityService/SameLevel", ReplyAction="*")]
        Level.ServiceSelriRa.SameLevelResponse SameLevel(Level.ServiceSelriRa.SameLevelRequest request);
    }
}
