using System;
namespace DradaTix
{
    /// <summary>
    /// Enums provide an easy way to define groups integers of related constant using named fields instread of
    /// literal values.
    /// </summary>

    /// <sumary>
    /// Sets the mode for buffering print
    /// IMPORTANT:When buffering is enabled with the MF_PRT_BUFFERING value, then disabled,
    /// the disabling operation must be performed within the same thread that was used to enable buffering.
    /// Otherwise the disabling operation will result in Error
    ///  EPS_BI_ERROR_RESOURCE_ALREADY_USED.
    /// </summary>
    public enum PrintBuffer
    {
        /// <SUMMARY>
        /// Bufframing Printing- Start Directive.
        /// </SUMMARY>
        MF_PRT_BUFFERING = 0x00000001,
        /// <SUMMARY>
        /// Bufframing Printing- End Directive.
        /// </SUMMARY>
        MF_PRT_EXEC,
        /// <SUMMARY>
        /// Clear Buffering Printing of the memory area.
        /// </SUMMARY>
        MF_PRT_CLEAR,
    }
    /// <sumary>
    /// Sets the color for print.
    /// </summary>
    public enum PrintColor

    {
        /// <SUMMARY>
        /// Print exectution per character unit setting default
        /// </SUMMARY>
        MF_PRINT_DEFAULT = 0x00000000,        
        /// <SUMMARY>
        /// Black Printing 
        /// </SUMMARY>
        MF_PRINT_BLACK = 0x00000100,
        /// <SUMMARY>
        /// Color Printing
        /// </SUMMARY>
        MF_PRINT_COLOR = 0x00000200,
        /// <SUMMARY>
        /// Mixed color of black and color printing
        /// </SUMMARY>
        MF_PRINT_MIXED = 0x00000300,
    }

    /// <sumary>
    /// print exectution per character unit setting
    /// </summary>
    public enum PrintDirection
    {
        /// <SUMMARY>
        /// Left to right is default printing direction
        /// Right to left is llahc printing direction
        /// </SUMMARY>
        MF_PRINT_DIRECTION_DOUBLE = 0x00000000,
    }

    /// <sumary>
    /// UnderlineType declarations
    /// </summary>
    public enum UnderlineType
    {
        /// <SUMMARY>
        /// No Underline
        /// </SUMMARY>
        MF_PRINT_NO_UNDERLINE = 0x00000000,  // No underline.
        /// <SUMMARY>
        /// Underline at thickness 1
        /// </SUMMARY>
        MF_PRINT_UNDERLINE_1 = 0x00000010,
        /// <SUMMARY>
        /// Underline at thickness 2
        /// </SUMMARY>
        MF_PRINT_UNDERLINE_2 = 0x00000020,
    }

    /// <sumary>
    /// Print mode declarations
    /// </summary>
    public enum PrintSpeed
    {
        /// <SUMMARY>
        /// Set PLQ-10 mode- supported only by PLQ-10
        /// </SUMMARY>
        MF_PRINT_SPEED_HIGH = 0x00000001,
    }

    /// <sumary>
    /// MSR Writing format declarations
    /// </summary>
    public enum MsrwFormat
    {
        /// <SUMMARY>
        /// IBM3604 Writing with 210bpi density writing
        /// </SUMMARY>
        EPS_BI_MSRW_FORMAT_IBM3604 = 0x00000001,
        /// <SUMMARY>
        /// Din/ISO with 75bpi density
        /// </SUMMARY>
        EPS_BI_MSRW_FORMAT_DINISO, 
        /// <SUMMARY>
        /// ANSI Writing with 210bpi density
        /// </SUMMARY>
        EPS_BI_MSRW_FORMAT_ANSI,
        /// <SUMMARY>
        /// IBM4746 Writing with 210bpi density writing
        /// </SUMMARY>
        EPS_BI_MSRW_FORMAT_IBM4746,
        /// <SUMMARY>
        /// ISO7811 Writing with 75bpi density
        /// </SUMMARY>
        EPS_BI_MSRW_FORMAT_ISO7811,
        /// <SUMMARY>
        /// HT2751CIZ Writing with 75bpi density
        /// </SUMMARY>
        EPS_BI_MSRW_FORMAT_HT2751CIZ,
        /// <SUMMARY>
        /// ISO8484 Writing with 210bpi density writing
        /// </SUMMARY> 
        EPS_BI_MSRW_FORMAT_ISO8484,
    }

    /// <sumary>
    /// MSR writing IBM(ANSI/ISO) EOM code declarations
    /// </summary>
    public enum MsrwIBMDataType
    {
        /// <SUMMARY>
        /// Does not use IBM format(ANSI/ISO) EOM code
        /// </SUMMARY>
        EPS_BI_MSRW_EOM_NONE = 0x00000000,
        /// <SUMMARY>
        /// EOM code is 3Ch
        /// </SUMMARY>
        EPS_BI_MSRW_EOM_3C = 0x00000001,
        /// <SUMMARY>
        /// EOM code is 3Fh
        /// </SUMMARY>
        EPS_BI_MSRW_EOM_3F = 0x00000002,
    }

    /// <sumary>
    /// Types of Printing Station to use as print direction values
    /// </summary>
    public enum PrintingStation
    {
        /// <SUMMARY>
        /// Endorsement(both sides of printing)
        /// </SUMMARY>
        MF_ST_E_ENDORSEMENT = 0x00000004,
        /// <SUMMARY>
        /// Endorsement(back side of printing)
        /// </SUMMARY>
        MF_ST_E_ENDORSEMENT_BACK = 0x00000004,
        /// <SUMMARY>
        /// Endorsement(front side of printing)
        /// </SUMMARY>
        MF_ST_E_ENDORSEMENT_FRONT = 0x00000008,
        /// <SUMMARY>
        /// Real Time Endorsement
        /// </SUMMARY>
        MF_ST_REAL_ENDORSEMENT = 0x00000010,
    }

    /// <sumary>
    /// Version information acquired from MfPrtGetVersion.
    /// </summary>
    public enum VersionType
    {
        /// <SUMMARY>
        /// Driver version
        /// </SUMMARY>
        VERSION_TYPE_DRIVER = 0x00000001,
        /// <SUMMARY>
        /// OCR libreary version
        /// </SUMMARY>
        VERSION_TYPE_OCR = 0x00000004,
        /// <SUMMARY>
        /// Image compression libreary version
        /// </SUMMARY>
        VERSION_TYPE_IMAGE,
        /// <SUMMARY>
        /// 2D code libreary version
        /// </SUMMARY>
        VERSION_TYPE_BARCODE = 0x00000007,
        /// <SUMMARY>
        /// PDF library version
        /// </SUMMARY>
        VERSION_TYPE_PDF,
        /// <SUMMARY>
        /// Data detection and extraction library version
        /// </SUMMARY>
        VERSION_TYPE_DDE1,
        /// <SUMMARY>
        /// Check alteration detection library version
        /// </SUMMARY>
        VERSION_TYPE_DDE2 = 0x00000010,
        /// <SUMMARY>
        /// PH library version
        /// </SUMMARY>
        VERSION_TYPE_PH = 0x00000011,
    }

    /// <sumary>
    /// Origin point of image recognition data
    /// </summary>
    public enum OcrOrigin
    {
        /// <SUMMARY>
        /// Upper left
        /// </SUMMARY>
        OCR_ORIGIN_TOP_LEFT = 0x00000000,
        /// <SUMMARY>
        /// Lower left
        /// </SUMMARY>
        OCR_ORIGIN_BOTTOM_LEFT,
        /// <SUMMARY>
        /// Upper right
        /// </SUMMARY>
        OCR_ORIGIN_TOP_RIGHT,
        /// <SUMMARY>
        /// Lower right
        /// </SUMMARY>
        OCR_ORIGIN_BOTTOM_RIGHT,
    }

    /// <sumary>
    /// OCR input data type
    /// </summary>

    public enum OcrImageSource
    {
        /// <SUMMARY>
        /// Transaction Number
        /// </SUMMARY>
        OCR_SOURCE_TRANSACTION_NUMBER = 0x00000000,
        /// <SUMMARY>
        /// Image File
        /// </SUMMARY>
        OCR_SOURCE_IMAGE_FILE,
    }

    /// <sumary>
    /// Indicates the side scanning
    /// </summary>
    public enum ScanSide
    {
        /// <SUMMARY>
        /// Front side
        /// </SUMMARY>
        MF_SCAN_FACE_FRONT = 0x00000000,
        /// <SUMMARY>
        /// Back side
        /// </SUMMARY>
        MF_SCAN_FACE_BACK = 0x00000001,
    }
    /// <sumary>
    /// Setting the presence or absence of text enhancement image processing
    /// </summary>
    public enum TextEnhancement
    {
        /// <SUMMARY>
        /// Text Enhancement off
        /// </SUMMARY>
        EPS_BI_SCN_TEXT_ENHANCEMENT_OFF = 0x00000000,
        /// <SUMMARY>
        /// Text Enhancement on
        /// </SUMMARY>
        EPS_BI_SCN_TEXT_ENHANCEMENT_ON = 0x00000001,
    }

    /// <sumary>
    /// Setting the reading direction for scanned images
    /// </summary>
    public enum ScanDirection
    {
        /// <SUMMARY>
        /// Depends on print setting;
        /// Face printing :Forward direction;
        /// Back printing : Backward direction
        /// </SUMMARY>
        EPS_BI_SCN_DIRECTION_AUTO = 0x00000000,
        /// <SUMMARY>
        /// Forward direction scan
        /// </SUMMARY>
        EPS_BI_SCN_DIRECTION_FORWARD,
        /// <SUMMARY>
        /// Backward direction scan
        /// </SUMMARY>
        EPS_BI_SCN_DIRECTION_BACKWARD,
    }

    /// <sumary>
	/// Processing until completion
    /// </summary>
	public enum Rotate
    {
        /// <SUMMARY>
        /// Cropping is performed without rotating
        /// </SUMMARY>
        CROP_ROTATE_DISABLE = 0x00000000,
        /// <SUMMARY>
        /// After Cropping the image is rotated
        /// </SUMMARY>
        CROP_ROTATE_ENABLE = 0x00000001,
        /// <SUMMARY>
        /// Image is neither cropped nor rotated
        /// </SUMMARY>
        CROP_ROTATE_NONE = 0x00000000,
        /// <SUMMARY>
        /// Cropping is performed followed by rotating 90 degree to the right
        /// </SUMMARY>
        CROP_ROTATE_RIGHT = 0x00000001,
        /// <SUMMARY>
        /// Cropping is performed followed by rotating by 90 degree to the left
        /// </SUMMARY>
        CROP_ROTATE_LEFT = 0x00000002,
    }

    /// <sumary>
    /// Storage Area
    /// </summary>
	public enum Storage
    {
        /// <SUMMARY>
        /// Memory mode, cropped and compressed image is stored in a memory area
        /// </SUMMARY>
		CROP_STORE_MEMORY = 0x00000000,
        /// <SUMMARY>
        /// File Mode, cropped and compressed image is stored in specified filed name
        /// </SUMMARY>
		CROP_STORE_FILE = 0x00000001,
    }

    /// <sumary>
    /// Setting the removal of white areas surrounding print area
    /// </summary>
	public enum RemoveSpace
    {
        /// <SUMMARY>
        /// White space removal disable
        /// </SUMMARY>
		CLEAR_SPACE_DISABLE = 0x00000000,
        /// <SUMMARY>
        /// White space removal enable
        /// </SUMMARY>
		CLEAR_SPACE_ENABLE = 0x00000001,
    }

    /// <sumary>
    /// Predetermined type. Open functio Opens printer. is specified in the o_Type argument.
    /// </summary>

    public enum OpenType
    {
        /// <SUMMARY>
        /// Open printer
        /// </SUMMARY>
        TYPE_PRINTER = 0x00000002,
    }

    /// <summary>
    /// Eject commands carried by the MF parameter block and taken as the same 16-bit value by
    /// BiEjectPaper and BiSCNMICRCancelFunction.
    /// </summary>
    public enum MfEjectType
    {
        /// <SUMMARY>
        /// Eject the document out of the printer; the default that MFBase sets
        /// </SUMMARY>
        MF_EJECT_OUT = 0x0000,
        /// <SUMMARY>
        /// Keep the document in the paper path
        /// </SUMMARY>
        MF_EJECT_HOLD = 0x0001,
        /// <SUMMARY>
        /// Release the document for the operator to remove by hand
        /// </SUMMARY>
        MF_EJECT_RELEASE = 0x0002,
    }

    /// <summary>
    /// Codes returned by the PLQStatusApi.dll entry points and written into the MF block's iRet.
    /// </summary>
    public enum ErrorCode : Int32
    {
        /// <SUMMARY>
        /// The call succeeded
        /// </SUMMARY>
        SUCCESS = 0,
        /// <SUMMARY>
        /// The handle is not open: never opened, or already closed
        /// </SUMMARY>
        ERR_HANDLE = -1,
        /// <SUMMARY>
        /// The open type is not one of OpenType
        /// </SUMMARY>
        ERR_TYPE = -2,
        /// <SUMMARY>
        /// A printer of that name is already open
        /// </SUMMARY>
        ERR_ALREADY_OPEN = -3,
        /// <SUMMARY>
        /// A parameter, or the parameter block, is not valid
        /// </SUMMARY>
        ERR_PARAM = -4,
        /// <SUMMARY>
        /// The buffer given is too short; the size needed is written back
        /// </SUMMARY>
        ERR_BUFFER_SHORT = -5,
        /// <SUMMARY>
        /// Nothing matches: no such image, crop area, transaction or file
        /// </SUMMARY>
        ERR_NOT_FOUND = -6,
        /// <SUMMARY>
        /// The port is locked by another handle
        /// </SUMMARY>
        ERR_LOCKED = -7,
        /// <SUMMARY>
        /// There is no document in the printer
        /// </SUMMARY>
        ERR_NO_PAPER = -8,
    }
}
