namespace SYRAVEX.SYRAVEXSVC {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CompositeType", Namespace="http://schemas.datacontract.org/2004/07/SYRAVEXSVC")]
    [System.SerializableAttribute()]
    public class CompositeType : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BoolValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StringValueField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BoolValue {
            get {
                return this.BoolValueField;
            }
            set {
                if ((this.BoolValueField.Equals(value) != true)) {
                    this.BoolValueField = value;
                    this.RaisePropertyChanged("BoolValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StringValue {
            get {
                return this.StringValueField;
            }
            set {
                if ((object.ReferenceEquals(this.StringValueField, value) != true)) {
                    this.StringValueField = value;
                    this.RaisePropertyChanged("StringValue");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace SYRAVEX.SYRAVEXSVC {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SYRAVEXSVC.ISYRAVEX")]
    public interface ISYRAVEX {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISYRAVEX/getFuncionario", ReplyAction="http://tempuri.org/ISYRAVEX/getFuncionarioResponse")]
        string getFuncionario(string cedula);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISYRAVEX/getFuncionario", ReplyAction="http://tempuri.org/ISYRAVEX/getFuncionarioResponse")]
        System.Threading.Tasks.Task<string> getFuncionarioAsync(string cedula);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISYRAVEX/setDireccionMAC", ReplyAction="http://tempuri.org/ISYRAVEX/setDireccionMACResponse")]
        string setDireccionMAC(string cedula, string MAC);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISYRAVEX/setDireccionMAC", ReplyAction="http://tempuri.org/ISYRAVEX/setDireccionMACResponse")]
        System.Threading.Tasks.Task<string> setDireccionMACAsync(string cedula, string MAC);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISYRAVEX/getCurrentVersionAppLocal", ReplyAction="http://tempuri.org/ISYRAVEX/getCurrentVersionAppLocalResponse")]
        string getCurrentVersionAppLocal();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISYRAVEX/getCurrentVersionAppLocal", ReplyAction="http://tempuri.org/ISYRAVEX/getCurrentVersionAppLocalResponse")]
        System.Threading.Tasks.Task<string> getCurrentVersionAppLocalAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISYRAVEX/GetDataUsingDataContract", ReplyAction="http://tempuri.org/ISYRAVEX/GetDataUsingDataContractResponse")]
        SYRAVEX.SYRAVEXSVC.CompositeType GetDataUsingDataContract(SYRAVEX.SYRAVEXSVC.CompositeType composite);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISYRAVEX/GetDataUsingDataContract", ReplyAction="http://tempuri.org/ISYRAVEX/GetDataUsingDataContractResponse")]
        System.Threading.Tasks.Task<SYRAVEX.SYRAVEXSVC.CompositeType> GetDataUsingDataContractAsync(SYRAVEX.SYRAVEXSVC.CompositeType composite);
    }
}

namespace SYRAVEX.SYRAVEXSVC {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SYRAVEXClient : System.ServiceModel.ClientBase<SYRAVEX.SYRAVEXSVC.ISYRAVEX>, SYRAVEX.SYRAVEXSVC.ISYRAVEX {
        
        public SYRAVEXClient() {
        }
        
        public SYRAVEXClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SYRAVEXClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SYRAVEXClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SYRAVEXClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string getFuncionario(string cedula) {
            return base.Channel.getFuncionario(cedula);
        }
        
        public System.Threading.Tasks.Task<string> getFuncionarioAsync(string cedula) {
            return base.Channel.getFuncionarioAsync(cedula);
        }
        
        public string setDireccionMAC(string cedula, string MAC) {
            return base.Channel.setDireccionMAC(cedula, MAC);
        }
        
        public System.Threading.Tasks.Task<string> setDireccionMACAsync(string cedula, string MAC) {
            return base.Channel.setDireccionMACAsync(cedula, MAC);
        }
        
        public string getCurrentVersionAppLocal() {
            return base.Channel.getCurrentVersionAppLocal();
        }
        
        public System.Threading.Tasks.Task<string> getCurrentVersionAppLocalAsync() {
            return base.Channel.getCurrentVersionAppLocalAsync();
        }
        
        public SYRAVEX.SYRAVEXSVC.CompositeType GetDataUsingDataContract(SYRAVEX.SYRAVEXSVC.CompositeType composite) {
            return base.Channel.GetDataUsingDataContract(composite);
        }
        
        public System.Threading.Tasks.Task<SYRAVEX.SYRAVEXSVC.CompositeType> GetDataUsingDataContractAsync(SYRAVEX.SYRAVEXSVC.CompositeType composite) {
            return base.Channel.GetDataUsingDataContractAsync(composite);
        }
    }
}
