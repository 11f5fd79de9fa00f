namespace ActiveGuard.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ActiveGuard.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Code detection.
        /// </summary>
        public static string AlarmType_CodeDetection {
            get {
                return ResourceManager.GetString("AlarmType_CodeDetection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Container detection.
        /// </summary>
        public static string AlarmType_ContainerDetection {
            get {
                return ResourceManager.GetString("AlarmType_ContainerDetection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Licence plate detection.
        /// </summary>
        public static string AlarmType_LicensePlateDetection {
            get {
                return ResourceManager.GetString("AlarmType_LicensePlateDetection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Maximum usage of image storage drive reached.
        /// </summary>
        public static string AlarmType_MaxUsageOfImageStorageDriveReached {
            get {
                return ResourceManager.GetString("AlarmType_MaxUsageOfImageStorageDriveReached", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Receiving data limit exceeded.
        /// </summary>
        public static string AlarmType_ReceivingDataLimitExceeded {
            get {
                return ResourceManager.GetString("AlarmType_ReceivingDataLimitExceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Registered code detection.
        /// </summary>
        public static string AlarmType_RegisteredCodeDetection {
            get {
                return ResourceManager.GetString("AlarmType_RegisteredCodeDetection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Registered container detection.
        /// </summary>
        public static string AlarmType_RegisteredContainerDetection {
            get {
                return ResourceManager.GetString("AlarmType_RegisteredContainerDetection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Registered face detection.
        /// </summary>
        public static string AlarmType_RegisteredFaceDetection {
            get {
                return ResourceManager.GetString("AlarmType_RegisteredFaceDetection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Registered licence plate detection.
        /// </summary>
        public static string AlarmType_RegisteredLprDetection {
            get {
                return ResourceManager.GetString("AlarmType_RegisteredLprDetection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Registered people detection.
        /// </summary>
        public static string AlarmType_RegisteredPeopleDetection {
            get {
                return ResourceManager.GetString("AlarmType_RegisteredPeopleDetection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Registered vehicle detection.
        /// </summary>
        public static string AlarmType_RegisteredVehicleDetection {
            get {
                return ResourceManager.GetString("AlarmType_RegisteredVehicleDetection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System error.
        /// </summary>
        public static string AlarmType_SystemError {
            get {
                return ResourceManager.GetString("AlarmType_SystemError", resourceCulture);
            }
        }
    }
}
