using System;
using System.IO;
using System.Xml.Serialization;

namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    namespace HPUFileTransferService {

        #region hpuc services dataset classes
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.example/ediags/PackageCatalog")]
        public partial class DownloadContent {
            
            private string errorField;
            
            private int countField;
            
            private Content[] contentsField;
            
            /// <remarks/>
            public string Error {
                get {
                    return this.errorField;
                }
                set {
                    this.errorField = value;
                }
            }
            
            /// <remarks/>
            public int Count {
                get {
                    return this.countField;
                }
                set {
                    this.countField = value;
                }
            }
            
            /// <remarks/>
            public Content[] Contents {
                get {
                    return this.contentsField;
                }
                set {
                    this.contentsField = value;
                }
            }
        }
        
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.example/ediags/PackageCatalog")]
        public partial class Content {
            
            private int contentIdField;
            
            private int fileCountField;
            
            private File[] filesField;
            
            /// <remarks/>
            public int ContentId {
                get {
                    return this.contentIdField;
                }
                set {
                    this.contentIdField = value;
                }
            }
            
            /// <remarks/>
            public int FileCount {
                get {
                    return this.fileCountField;
                }
                set {
                    this.fileCountField = value;
                }
            }
            
            /// <remarks/>
            public File[] Files {
                get {
                    return this.filesField;
                }
                set {
                    this.filesField = value;
                }
            }
        }
        
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.example/ediags/PackageCatalog")]
        public partial class File {
            
            private string fileSizeField;
            
            private string fileOrderField;
            
            private string fileLocationField;
            
            private string fileVersionField;
            
            private string fileCmdLineParametersField;
            
            private string fileCheckSumField;
            
            private string fileExecuteField;
            
            private int rebootFlagField;
            
            /// <remarks/>
            public string FileSize {
                get {
                    return this.fileSizeField;
                }
                set {
                    this.fileSizeField = value;
                }
            }
            
            /// <remarks/>
            public string FileOrder {
                get {
                    return this.fileOrderField;
                }
                set {
                    this.fileOrderField = value;
                }
            }
            
            /// <remarks/>
            public string FileLocation {
                get {
                    return this.fileLocationField;
                }
                set {
                    this.fileLocationField = value;
                }
            }
            
            /// <remarks/>
            public string FileVersion {
                get {
                    return this.fileVersionField;
                }
                set {
                    this.fileVersionField = value;
                }
            }
            
            /// <remarks/>
            public string FileCmdLineParameters {
                get {
                    return this.fileCmdLineParametersField;
                }
                set {
                    this.fileCmdLineParametersField = value;
                }
            }
            
            /// <remarks/>
            public string FileCheckSum {
                get {
                    return this.fileCheckSumField;
                }
                set {
                    this.fileCheckSumField = value;
                }
            }
            
            /// <remarks/>
            public string FileExecute {
                get {
                    return this.fileExecuteField;
                }
                set {
                    this.fileExecuteField = value;
                }
            }
            
            /// <remarks/>
            public int RebootFlag {
                get {
                    return this.rebootFlagField;
                }
                set {
                    this.rebootFlagField = value;
                }
            }
        }
        
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(TypeName="File", Namespace="http://services.example/ediags/FileTransfer/")]
        public partial class File1 {
            
            private string fileLocationField;
            
            /// <remarks/>
            public string FileLocation {
                get {
                    return this.fileLocationField;
                }
                set {
                    this.fileLocationField = value;
                }
            }
        }
        
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(TypeName="Content", Namespace="http://services.example/ediags/FileTransfer/")]
        public partial class Content1 {
            
            private string contentIdField;
            
            private string uploadFilePathField;
            
            private string maxUploadFileSizeField;
            
            private int fileCountField;
            
            private File1[] filesField;
            
            /// <remarks/>
            public string ContentId {
                get {
                    return this.contentIdField;
                }
                set {
                    this.contentIdField = value;
                }
            }
            
            /// <remarks/>
            public string UploadFilePath {
                get {
                    return this.uploadFilePathField;
                }
                set {
                    this.uploadFilePathField = value;
                }
            }
            
            /// <remarks/>
            public string MaxUploadFileSize {
                get {
                    return this.maxUploadFileSizeField;
                }
                set {
                    this.maxUploadFileSizeField = value;
                }
            }
            
            /// <remarks/>
            public int FileCount {
                get {
                    return this.fileCountField;
                }
                set {
                    this.fileCountField = value;
                }
            }
            
            /// <remarks/>
            public File1[] Files {
                get {
                    return this.filesField;
                }
                set {
                    this.filesField = value;
                }
            }
        }
        
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.example/ediags/FileTransfer/")]
        public partial class UploadContent {
            
            private string errorField;
            
            private int countField;
            
            private Content1[] contentsField;
            
            /// <remarks/>
            public string Error {
                get {
                    return this.errorField;
                }
                set {
                    this.errorField = value;
                }
            }
            
            /// <remarks/>
            public int Count {
                get {
                    return this.countField;
                }
                set {
                    this.countField = value;
                }
            }
            
            /// <remarks/>
            public Content1[] Contents {
                get {
                    return this.contentsField;
                }
                set {
                    this.contentsField = value;
                }
            }
        }
    }
    #endregion
}
