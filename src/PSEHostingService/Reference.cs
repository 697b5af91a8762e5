#pragma warning disable 1591

namespace BRITEVEX.AdminPasarelas.PSEHostingService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ws_comercios_webSoap", Namespace="http://www.achcolombia.com.co/PSEHostingWS")]
    public partial class ws_comercios_web : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public string authenticatedAccount;

        /// <remarks/>
        public string authenticatedTime;

        /// <remarks/>
        public string authenticatedToken;

        /// <remarks/>
        private System.Threading.SendOrPostCallback createTransactionPaymentHostingOperationCompleted;

        /// <remarks/>
        private System.Threading.SendOrPostCallback getTransactionInformationHostingOperationCompleted;

        /// <remarks/>
        private System.Threading.SendOrPostCallback createCreditCardPaymentHostingOperationCompleted;

        /// <remarks/>
        private System.Threading.SendOrPostCallback getCreditCardInformationHostingOperationCompleted;

        /// <remarks/>
        private System.Threading.SendOrPostCallback createTransactionPaymentMulticreditHostingOperationCompleted;

        /// <remarks/>
        public ws_comercios_web() {
            this.Url = "http://localhost:3060/ws_comercios_web.asmx";
        }

        /// <remarks/>
        public event createTransactionPaymentHostingCompletedEventHandler createTransactionPaymentHostingCompleted;

        /// <remarks/>
        public event getTransactionInformationHostingCompletedEventHandler getTransactionInformationHostingCompleted;

        /// <remarks/>
        public event createCreditCardPaymentHostingCompletedEventHandler createCreditCardPaymentHostingCompleted;

        /// <remarks/>
        public event getCreditCardInformationHostingCompletedEventHandler getCreditCardInformationHostingCompleted;

        /// <remarks/>
        public event createTransactionPaymentMulticreditHostingCompletedEventHandler createTransactionPaymentMulticreditHostingCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("reqAuthentication")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.achcolombia.com.co/PSEHostingWS/createTransactionPaymentHosting", RequestNamespace="http://www.achcolombia.com.co/PSEHostingWS", ResponseNamespace="http://www.achcolombia.com.co/PSEHostingWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public getTransactionResponseHosting createTransactionPaymentHosting() {
            object[] results = this.Invoke("createTransactionPaymentHosting", new object[0]);
            return ((getTransactionResponseHosting)(results[0]));
        }
        
        /// <remarks/>
        public void createTransactionPaymentHostingAsync() {
            this.createTransactionPaymentHostingAsync(null);
        }
        
        /// <remarks/>
        public void createTransactionPaymentHostingAsync(object userState) {
            if ((this.createTransactionPaymentHostingOperationCompleted == null)) {
                this.createTransactionPaymentHostingOperationCompleted = new System.Threading.SendOrPostCallback(this.OncreateTransactionPaymentHostingOperationCompleted);
            }
            this.InvokeAsync("createTransactionPaymentHosting", new object[0], this.createTransactionPaymentHostingOperationCompleted, userState);
        }
        
        private void OncreateTransactionPaymentHostingOperationCompleted(object arg) {
            if ((this.createTransactionPaymentHostingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createTransactionPaymentHostingCompleted(this, new createTransactionPaymentHostingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("reqAuthentication")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.achcolombia.com.co/PSEHostingWS/getTransactionInformationHosting", RequestNamespace="http://www.achcolombia.com.co/PSEHostingWS", ResponseNamespace="http://www.achcolombia.com.co/PSEHostingWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public getTransactionInformationResponseHosting getTransactionInformationHosting(string paymentId) {
            object[] results = this.Invoke("getTransactionInformationHosting", new object[] {
                        paymentId});
            return ((getTransactionInformationResponseHosting)(results[0]));
        }
        
        /// <remarks/>
        public void getTransactionInformationHostingAsync(string paymentId) {
            this.getTransactionInformationHostingAsync(paymentId, null);
        }
        
        /// <remarks/>
        public void getTransactionInformationHostingAsync(string paymentId, object userState) {
            if ((this.getTransactionInformationHostingOperationCompleted == null)) {
                this.getTransactionInformationHostingOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTransactionInformationHostingOperationCompleted);
            }
            this.InvokeAsync("getTransactionInformationHosting", new object[] {
                        paymentId}, this.getTransactionInformationHostingOperationCompleted, userState);
        }
        
        private void OngetTransactionInformationHostingOperationCompleted(object arg) {
            if ((this.getTransactionInformationHostingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTransactionInformationHostingCompleted(this, new getTransactionInformationHostingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("reqAuthentication")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.achcolombia.com.co/PSEHostingWS/createCreditCardPaymentHosting", RequestNamespace="http://www.achcolombia.com.co/PSEHostingWS", ResponseNamespace="http://www.achcolombia.com.co/PSEHostingWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public getCreditCardResponseHosting createCreditCardPaymentHosting() {
            object[] results = this.Invoke("createCreditCardPaymentHosting", new object[0]);
            return ((getCreditCardResponseHosting)(results[0]));
        }
        
        /// <remarks/>
        public void createCreditCardPaymentHostingAsync() {
            this.createCreditCardPaymentHostingAsync(null);
        }
        
        /// <remarks/>
        public void createCreditCardPaymentHostingAsync(object userState) {
            if ((this.createCreditCardPaymentHostingOperationCompleted == null)) {
                this.createCreditCardPaymentHostingOperationCompleted = new System.Threading.SendOrPostCallback(this.OncreateCreditCardPaymentHostingOperationCompleted);
            }
            this.InvokeAsync("createCreditCardPaymentHosting", new object[0], this.createCreditCardPaymentHostingOperationCompleted, userState);
        }
        
        private void OncreateCreditCardPaymentHostingOperationCompleted(object arg) {
            if ((this.createCreditCardPaymentHostingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createCreditCardPaymentHostingCompleted(this, new createCreditCardPaymentHostingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("reqAuthentication")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.achcolombia.com.co/PSEHostingWS/getCreditCardInformationHosting", RequestNamespace="http://www.achcolombia.com.co/PSEHostingWS", ResponseNamespace="http://www.achcolombia.com.co/PSEHostingWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public getCreditCardInformationResponseHosting getCreditCardInformationHosting(string paymentId) {
            object[] results = this.Invoke("getCreditCardInformationHosting", new object[] {
                        paymentId});
            return ((getCreditCardInformationResponseHosting)(results[0]));
        }
        
        /// <remarks/>
        public void getCreditCardInformationHostingAsync(string paymentId) {
            this.getCreditCardInformationHostingAsync(paymentId, null);
        }
        
        /// <remarks/>
        public void getCreditCardInformationHostingAsync(string paymentId, object userState) {
            if ((this.getCreditCardInformationHostingOperationCompleted == null)) {
                this.getCreditCardInformationHostingOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCreditCardInformationHostingOperationCompleted);
            }
            this.InvokeAsync("getCreditCardInformationHosting", new object[] {
                        paymentId}, this.getCreditCardInformationHostingOperationCompleted, userState);
        }
        
        private void OngetCreditCardInformationHostingOperationCompleted(object arg) {
            if ((this.getCreditCardInformationHostingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCreditCardInformationHostingCompleted(this, new getCreditCardInformationHostingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("reqAuthentication")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.achcolombia.com.co/PSEHostingWS/createTransactionPaymentMulticreditHosti" +
            "ng", RequestNamespace="http://www.achcolombia.com.co/PSEHostingWS", ResponseNamespace="http://www.achcolombia.com.co/PSEHostingWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public getTransactionResponseHosting createTransactionPaymentMulticreditHosting() {
            object[] results = this.Invoke("createTransactionPaymentMulticreditHosting", new object[0]);
            return ((getTransactionResponseHosting)(results[0]));
        }
        
        /// <remarks/>
        public void createTransactionPaymentMulticreditHostingAsync() {
            this.createTransactionPaymentMulticreditHostingAsync(null);
        }
        
        /// <remarks/>
        public void createTransactionPaymentMulticreditHostingAsync(object userState) {
            if ((this.createTransactionPaymentMulticreditHostingOperationCompleted == null)) {
                this.createTransactionPaymentMulticreditHostingOperationCompleted = new System.Threading.SendOrPostCallback(this.OncreateTransactionPaymentMulticreditHostingOperationCompleted);
            }
            this.InvokeAsync("createTransactionPaymentMulticreditHosting", new object[0], this.createTransactionPaymentMulticreditHostingOperationCompleted, userState);
        }
        
        private void OncreateTransactionPaymentMulticreditHostingOperationCompleted(object arg) {
            if ((this.createTransactionPaymentMulticreditHostingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createTransactionPaymentMulticreditHostingCompleted(this, new createTransactionPaymentMulticreditHostingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlType(Namespace="http://www.achcolombia.com.co/PSEHostingWS")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.achcolombia.com.co/PSEHostingWS", IsNullable=false)]
    public partial class reqAuthentication : System.Web.Services.Protocols.SoapHeader {
        
        private string accountField;
        
        private string timeField;
        
        private string tokenField;
        
        /// <remarks/>
        public string account {
            get {
                return this.accountField;
            }
            set {
                this.accountField = value;
            }
        }
        
        /// <remarks/>
        public string time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        /// <remarks/>
        public string token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlType(Namespace="http://www.achcolombia.com.co/PSEHostingWS")]
    public partial class PSEHostingCreateTransactionHeaderReturn {
        
        private PSEHostingCreateTransactionReturnCode returnCodeField;
        
        private string errorCodeField;
        
        private bool returnCodeFieldSpecified;
        
        /// <remarks/>
        public PSEHostingCreateTransactionReturnCode returnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public bool returnCodeSpecified {
            get {
                return this.returnCodeFieldSpecified;
            }
            set {
                this.returnCodeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string errorCode {
            get {
                return this.errorCodeField;
            }
            set {
                this.errorCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlType(Namespace="http://www.achcolombia.com.co/PSEHostingWS")]
    public enum PSEHostingCreateTransactionReturnCode {
        
        /// <remarks/>
        ERRORS,
        
        /// <remarks/>
        OK,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlType(Namespace="http://www.achcolombia.com.co/PSEHostingWS")]
    public partial class PSEHostingTransactionInformation {
        
        private PSEHostingTransactionInformationReturnCode returnCodeField;
        
        private object paymentIdField;
        
        private object reference1Field;
        
        private object reference2Field;
        
        private object reference3Field;
        
        private object agreedAmountField;
        
        private object managementDateField;
        
        private object paymentStateField;
        
        private object paymentErrorCodeField;
        
        private object bankReferenceField;
        
        private object bankStateField;
        
        private object bankDateField;
        
        private object bankFranchiseField;
        
        private object bankCycleField;
        
        private object bankInterestValueField;
        
        private object bankVATField;
        
        private object bankTransactionCodeField;
        
        private object bankBankNameField;
        
        private object bankErrorReasonField;

        private object processCodeField;

        private object firstNameField;

        private object lastNameField;

        private object documentTypeField;

        private object documentNumberField;
        
        private object emailField;
        
        private object packageField;
        
        private object invoiceReferenceField;
        
        private object invoiceAmmountField;
        
        private bool returnCodeFieldSpecified;
        
        /// <remarks/>
        public PSEHostingTransactionInformationReturnCode returnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public object paymentId {
            get {
                return this.paymentIdField;
            }
            set {
                this.paymentIdField = value;
            }
        }
        
        /// <remarks/>
        public object reference1 {
            get {
                return this.reference1Field;
            }
            set {
                this.reference1Field = value;
            }
        }
        
        /// <remarks/>
        public object reference2 {
            get {
                return this.reference2Field;
            }
            set {
                this.reference2Field = value;
            }
        }
        
        /// <remarks/>
        public object reference3 {
            get {
                return this.reference3Field;
            }
            set {
                this.reference3Field = value;
            }
        }
        
        /// <remarks/>
        public object agreedAmount {
            get {
                return this.agreedAmountField;
            }
            set {
                this.agreedAmountField = value;
            }
        }

        /// <remarks/>
        public object processCode {
            get {
                return this.processCodeField;
            }
            set {
                this.processCodeField = value;
            }
        }
        
        /// <remarks/>
        public object managementDate {
            get {
                return this.managementDateField;
            }
            set {
                this.managementDateField = value;
            }
        }
        
        /// <remarks/>
        public object paymentState {
            get {
                return this.paymentStateField;
            }
            set {
                this.paymentStateField = value;
            }
        }
        
        /// <remarks/>
        public object paymentErrorCode {
            get {
                return this.paymentErrorCodeField;
            }
            set {
                this.paymentErrorCodeField = value;
            }
        }
        
        /// <remarks/>
        public object bankReference {
            get {
                return this.bankReferenceField;
            }
            set {
                this.bankReferenceField = value;
            }
        }
        
        /// <remarks/>
        public object bankState {
            get {
                return this.bankStateField;
            }
            set {
                this.bankStateField = value;
            }
        }
        
        /// <remarks/>
        public object bankDate {
            get {
                return this.bankDateField;
            }
            set {
                this.bankDateField = value;
            }
        }
        
        /// <remarks/>
        public object bankFranchise {
            get {
                return this.bankFranchiseField;
            }
            set {
                this.bankFranchiseField = value;
            }
        }
        
        /// <remarks/>
        public object bankCycle {
            get {
                return this.bankCycleField;
            }
            set {
                this.bankCycleField = value;
            }
        }
        
        /// <remarks/>
        public object bankInterestValue {
            get {
                return this.bankInterestValueField;
            }
            set {
                this.bankInterestValueField = value;
            }
        }
        
        /// <remarks/>
        public object bankVAT {
            get {
                return this.bankVATField;
            }
            set {
                this.bankVATField = value;
            }
        }
        
        /// <remarks/>
        public object bankTransactionCode {
            get {
                return this.bankTransactionCodeField;
            }
            set {
                this.bankTransactionCodeField = value;
            }
        }
        
        /// <remarks/>
        public object bankBankName {
            get {
                return this.bankBankNameField;
            }
            set {
                this.bankBankNameField = value;
            }
        }
        
        /// <remarks/>
        public object bankErrorReason {
            get {
                return this.bankErrorReasonField;
            }
            set {
                this.bankErrorReasonField = value;
            }
        }

        /// <remarks/>
        public object firstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }

        /// <remarks/>
        public object lastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }

        /// <remarks/>
        public object documentType {
            get {
                return this.documentTypeField;
            }
            set {
                this.documentTypeField = value;
            }
        }

        /// <remarks/>
        public object documentNumber {
            get {
                return this.documentNumberField;
            }
            set {
                this.documentNumberField = value;
            }
        }

        /// <remarks/>
        public object email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }

        /// <remarks/>
        public object package {
            get {
                return this.packageField;
            }
            set {
                this.packageField = value;
            }
        }

        /// <remarks/>
        public object invoiceReference {
            get {
                return this.invoiceReferenceField;
            }
            set {
                this.invoiceReferenceField = value;
            }
        }

        /// <remarks/>
        public object invoiceAmmount {
            get {
                return this.invoiceAmmountField;
            }
            set {
                this.invoiceAmmountField = value;
            }
        }

        /// <remarks/>
        public bool returnCodeSpecified {
            get {
                return this.returnCodeFieldSpecified;
            }
            set {
                this.returnCodeFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlType(Namespace="http://www.achcolombia.com.co/PSEHostingWS")]
    public enum PSEHostingTransactionInformationReturnCode {
        
        /// <remarks/>
        INVALIDTICKETORPASSWORD,
        
        /// <remarks/>
        INVALIDPAYMENTID,
        
        /// <remarks/>
        ERRORS,
        
        /// <remarks/>
        OK,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlType(Namespace="http://www.achcolombia.com.co/PSEHostingWS")]
    public partial class getTransactionResponseHosting {
        
        private string paymentIdField;
        
        private string urlField;
        
        private PSEHostingTransactionState returnCodeField;
        
        private bool returnCodeFieldSpecified;
        
        /// <remarks/>
        public string paymentId {
            get {
                return this.paymentIdField;
            }
            set {
                this.paymentIdField = value;
            }
        }
        
        /// <remarks/>
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        /// <remarks/>
        public PSEHostingTransactionState returnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public bool returnCodeSpecified {
            get {
                return this.returnCodeFieldSpecified;
            }
            set {
                this.returnCodeFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlType(Namespace="http://www.achcolombia.com.co/PSEHostingWS")]
    public enum PSEHostingTransactionState {
        
        /// <remarks/>
        CREATED,
        
        /// <remarks/>
        PENDING,
        
        /// <remarks/>
        FAILED,
        
        /// <remarks/>
        NOT_AUTHORIZED,
        
        /// <remarks/>
        OK,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlType(Namespace="http://www.achcolombia.com.co/PSEHostingWS")]
    public partial class getTransactionInformationResponseHosting {
        
        private PSEHostingTransactionInformation transactionInformationField;
        
        private object returnCodeField;
        
        private bool returnCodeFieldSpecified;
        
        /// <remarks/>
        public PSEHostingTransactionInformation transactionInformation {
            get {
                return this.transactionInformationField;
            }
            set {
                this.transactionInformationField = value;
            }
        }
        
        /// <remarks/>
        public object returnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public bool returnCodeSpecified {
            get {
                return this.returnCodeFieldSpecified;
            }
            set {
                this.returnCodeFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlType(Namespace="http://www.achcolombia.com.co/PSEHostingWS")]
    public partial class getCreditCardResponseHosting {
        
        private string paymentIdField;
        
        private string urlField;
        
        private PSEHostingTransactionState returnCodeField;
        
        private bool returnCodeFieldSpecified;
        
        /// <remarks/>
        public string paymentId {
            get {
                return this.paymentIdField;
            }
            set {
                this.paymentIdField = value;
            }
        }
        
        /// <remarks/>
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        /// <remarks/>
        public PSEHostingTransactionState returnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public bool returnCodeSpecified {
            get {
                return this.returnCodeFieldSpecified;
            }
            set {
                this.returnCodeFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlType(Namespace="http://www.achcolombia.com.co/PSEHostingWS")]
    public partial class getCreditCardInformationResponseHosting {
        
        private PSEHostingTransactionInformation transactionInformationField;
        
        private object returnCodeField;
        
        private bool returnCodeFieldSpecified;
        
        /// <remarks/>
        public PSEHostingTransactionInformation transactionInformation {
            get {
                return this.transactionInformationField;
            }
            set {
                this.transactionInformationField = value;
            }
        }
        
        /// <remarks/>
        public object returnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public bool returnCodeSpecified {
            get {
                return this.returnCodeFieldSpecified;
            }
            set {
                this.returnCodeFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void createTransactionPaymentHostingCompletedEventHandler(object sender, createTransactionPaymentHostingCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class createTransactionPaymentHostingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal createTransactionPaymentHostingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public getTransactionResponseHosting Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getTransactionResponseHosting)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void getTransactionInformationHostingCompletedEventHandler(object sender, getTransactionInformationHostingCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getTransactionInformationHostingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getTransactionInformationHostingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public getTransactionInformationResponseHosting Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getTransactionInformationResponseHosting)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void createCreditCardPaymentHostingCompletedEventHandler(object sender, createCreditCardPaymentHostingCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class createCreditCardPaymentHostingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal createCreditCardPaymentHostingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public getCreditCardResponseHosting Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getCreditCardResponseHosting)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void getCreditCardInformationHostingCompletedEventHandler(object sender, getCreditCardInformationHostingCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getCreditCardInformationHostingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getCreditCardInformationHostingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public getCreditCardInformationResponseHosting Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getCreditCardInformationResponseHosting)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void createTransactionPaymentMulticreditHostingCompletedEventHandler(object sender, createTransactionPaymentMulticreditHostingCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class createTransactionPaymentMulticreditHostingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal createTransactionPaymentMulticreditHostingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public getTransactionResponseHosting Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getTransactionResponseHosting)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
