/*
 * Base class for non-fiscal printer configurations; it matches the fiscal base member for member
 * except that IsFiscal defaults to false. Subclasses provide the abstract identity, credential and
 * communication members. Connection flags are derived from the SupportedCommunication dictionary,
 * so that dictionary must be non-null before any flag is read.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.SystemPrinters;

namespace PrinterServiceFramework.Models.DefaultConfigurations
{

	abstract class DefaultPrinterConfigurationNonFiscal : IDefaultPrinterConfiguration
	{
		protected IDictionary<SupportedCommunicationEnum, IConfiguration> supportedCommunication;
		protected ICollection<SupportedCountriesEnum> supportedcountryEnums;

		public abstract ICollection<SupportedCountriesEnum> SupportedCountryEnums { get; }

		public abstract SupportedPrintersEnum PrinterType { get; }

		public abstract string Name { get; }

		public virtual bool AutoCutter => false;
		public virtual bool IsFiscal => false;
		/// <summary>
		/// A JalbeliaBluetoothService entry also counts as Bluetooth, so either key sets this flag.
		/// </summary>
		public bool IsBluetooth => this.SupportedCommunication.ContainsKey(SupportedCommunicationEnum.Bluetooth) || this.SupportedCommunication.ContainsKey(SupportedCommunicationEnum.JalbeliaBluetoothService);
		public bool IsLan => this.SupportedCommunication.ContainsKey(SupportedCommunicationEnum.Lan);
		public bool IsSerial => this.SupportedCommunication.ContainsKey(SupportedCommunicationEnum.SerialPort);

		public abstract IPrinterManufacturer МanufacturerInfo { get; }

		public abstract string UserPassword { get; }

		public abstract string UserCode { get; }

		/// <summary>
		/// Virtual default of true, which subclasses may override.
		/// </summary>
		public virtual bool isHasPrinter => true;

		public abstract IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication { get; }

		public virtual IDeviceDescriptionModel DeviceDescription { get; set; } = new DeviceDescriptionModel();
		/// <summary>
		/// Built once per instance with four true arguments, and subclasses can override the getter
		/// to report different OS support.
		/// </summary>
		public virtual ISupportedOS OSPlatform { get; } = Common.Models.OSSupported.InitProp(true, true, true, true);
		public virtual IDictionary<SupportedDocumentsEnum, List<TemplateSemantic>> TemplateСollection { get; set; } = TemplateGenerator.GenerateDefaultTemplateСollection();
	}
}
