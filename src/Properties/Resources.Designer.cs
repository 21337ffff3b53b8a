namespace cylelin.ui.Properties {
    internal sealed partial class Resources {

        internal static System.Drawing.Bitmap logo {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(168240), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap logo16 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(168237), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap logo48 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(168282), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap upload {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(168311), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap download {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(170631), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap generatelink {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(170670), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap open {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(170567), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap edit {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(170619), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap restore {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(170390), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFileset {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(170371), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetAccess {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(170285), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetAccessDeny2 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(170328), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetActive {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164668), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetAudio {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164695), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetAway {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164674), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetDatabase {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164733), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetDeleted {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164712), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetDVD {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164483), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetExe {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164538), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetImage {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164561), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetLocked {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164552), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetNew {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164591), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetPdf {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164358), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetPgp {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164413), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetPpt {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164436), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetRAR {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164427), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetSound {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164462), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetSystem {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164225), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetTable {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164260), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetTxt {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164312), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetUnlocked {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164165), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetVideo {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164217), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetWritten {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(163995), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetWeb {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164057), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetWeb_add {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164091), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetWeb_delete {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(163871), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetWord {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(163891), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetXml {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(163927), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFilesetZip {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(163915), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFolder {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(163951), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetMail {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165763), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetMail_delete {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165821), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetMails {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165847), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetMails_delete {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165833), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetOpen {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165658), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetOpen_delete {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165684), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetOpen_sec {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165678), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetPhoto {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165624), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetPhoto2 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165358), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetPhoto2_delete {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165120), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetPhoto3 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165154), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetPhoto3_delete {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165188), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetPhoto_delete {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165223), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetReceive {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165007), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetReceive_delete {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165026), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetRecycle_bin {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165061), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetRecycle_bin_delete {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(165112), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetRunning {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164885), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetSearch {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164866), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetSent {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164927), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetSent_delete {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164908), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetStar {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164953), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetTrash {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164982), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifFoldersetTrash_delete {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(164963), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifLinkset {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(166800), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifLinkset_rt {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(166794), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSet1020913762 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(166820), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetAccessibility {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(166878), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetBluetouth {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(166857), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetBlutooth {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(166884), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetBluetooth {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(166687), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetCard {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(166666), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetDevice {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(166693), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetDeviceLg150x150 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(166730), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetDeviceLg355x540 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(166559), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetDeviceLg375x355 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(166564), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetDeviceLg375x540 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(166602), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetDeviceSm {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(166416), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetDeviceXs {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(167011), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetFile {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(226185), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetFile48x48 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(226271), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetGadget360x76 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(226275), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetHome {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(226103), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetMouse {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(226139), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetNote {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(225495), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetObject {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(225532), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetPanda {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(225281), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetPlugged {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(225404), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetProcess {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(227201), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetProcess_hide {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(227312), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetProcess_show {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(228177), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetProcess_white {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(228194), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetPuzzle {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(228020), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetPuzzle16 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(228038), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetPuzzle24 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(228600), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetPuzzle32 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(228440), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetPuzzle32_d {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(222200), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetPuzzle48 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(221960), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetPuzzleError {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(222040), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetPuzzleFolder {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(222394), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetPuzzleHelp {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(222461), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetPuzzlePuzzle {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(224601), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetScreen {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(224618), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetServers {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(224443), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetStaffDept {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(224458), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetTray {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(224306), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetUser {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(217990), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetVista {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(218026), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifSetWin_updata {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(218111), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(217860), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin16 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(217940), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin24 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(217745), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin24_1437775289_power2_sp {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(217766), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin24_fun1 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(217801), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin256 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(217628), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin256_PowerToys {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(217645), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin32 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(217701), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin32_SmallScreenshot {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(217481), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin48 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(217565), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin48_Hourglass {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(217365), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin48_WSUS {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(217437), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(217216), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_14498 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(218870), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_anything {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(218636), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_CAD {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(218691), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_check {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(218522), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_ff {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(218577), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_flower_new {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(218449), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_flower_tree {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(218472), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_hide {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(218285), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_internet_globe {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(221009), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_internet_tree {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(220822), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_key {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(220844), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_lock {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(220898), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_messanger {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(220728), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_add_to_classroom {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(220798), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_on {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(220596), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_page {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(220651), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_pandaStar {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(220449), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_power1 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(220519), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_power2 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(220370), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_power2_sp {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(220174), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_question {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(220229), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_recent_04 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213916), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_recent_06 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213971), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_recent_07 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213992), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_recent_15 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213805), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_recents_20 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213858), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_recents_36 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213688), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_repeat {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213758), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_spesh_small {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213556), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_tip {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213578), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_web {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213376), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_web_add {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213420), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_web_delete {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213448), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_web_key {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213268), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_web_out {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213296), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_web_page {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213340), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWin64_web_search {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213368), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWinTerm {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213124), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWinTerm48 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213152), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWindow {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213195), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWindow16 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213014), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWindow64 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213041), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWindow64_remove {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213084), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWindow64_w2k8 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(213095), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWinTask {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(214914), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWinTask_32 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(214957), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWinUser48 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(214984), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifwinUser48_pc {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(215017), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWinUserMan {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(214794), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWinUserMan1024x1024 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(214827), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifwinUserMan16 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(214500), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWinUserMan37 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(216071), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWinUserMan37_hd {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(216120), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWinUserMan37_studentHd {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(216153), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ifWinUserMen {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(216186), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OK {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(209818), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SYSTEMICON {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(209850), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SYSTEMICON2 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(209882), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SYSTEMICON48 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(209914), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SYSTEMICON64 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(209690), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SYSTEMICON640 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(209722), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SYSTEMICON640_1 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(209754), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SYSTEMICON645 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(209786), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SYSTEMICON90 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(209563), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SYSTEMICONN {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(209596), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SYSTEMICONSHUTDOWN {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(209653), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap WINDOWS {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(212695), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap zQIA2VM2_7x_small {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(212330), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap zQIA2VM2_7x {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(212107), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap zQIA2VM2_8x {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(212191), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap zQIA2VM2_8x_aboutface {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(212208), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap zQIA2VM2_8x_asleep {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(211984), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap zQIA2VM2_8x_asleep_small {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(212016), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap zQIA2VM2_8x_binoculars {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(212034), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap zQIA2VM2_8x2 {
            get {
                object obj = ResourceManager.GetObject(ResourceStrings.GetString(205722), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
