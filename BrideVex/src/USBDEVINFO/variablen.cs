/*
 * Holds application-wide state as static members shared by every part of the program: name and
 * version strings, server addresses, paths, key and license values, message texts and large
 * working arrays. Nothing here runs logic. Other classes read and write these fields directly; for
 * example, ManualIniFile sets keysize and handbuchload, and Versioncheck.selversion sets the
 * number lists and the working password. Static initializers run once, when the class is first
 * used, so values computed there reflect that moment.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;

namespace USBDEVINFO
{
    public class variablen
    {
        /// <summary>
        /// Being const, these values are copied into each referencing assembly at compile time, so
        /// changing them needs a rebuild of every caller, unlike the static fields below.
        /// </summary>
        public const string salt = "SALT_PLACEHOLDER";
        public const string unisalt = "UNISALT_PLACEHOLDER";

        /// <summary>
        /// maxvs holds 1.2, a value Versioncheck.selversion accepts, while Version and Workversion
        /// hold 1.2.5, which selversion answers with ERROR.
        /// </summary>
        public static string Appname = "alneVia® Dashboard";
        public static string Version = "1.2.5";
        public static string maxvs = "1.2";
        /// <summary>
        /// Versiondate and SimonSaysUpdate start as empty strings, while Updateveranddate and
        /// MasterMaster start null, so readers should expect either.
        /// </summary>
        public static string Versiondate = "";
        public static string Workversion = "1.2.5";
        public static string SimonSaysUpdate = "";
        public static string Updateveranddate;
        public static string MasterMaster;

       /// <summary>
       /// Captured once at type initialization; later changes to the process's current directory
       /// are not reflected here.
       /// </summary>
       public static string curdir = Environment.CurrentDirectory;
       public static string password = "PASSWORD_PLACEHOLDER";
       public static string unipassword = "UNIPASSWORD_PLACEHOLDER";
       // The vendor's web server; the environment variable ALNEVIA_VENDOR_SERVER points it elsewhere.
       public static string httpurl = Environment.GetEnvironmentVariable("ALNEVIA_VENDOR_SERVER") ?? "https://www.ir41ewji4fc9dne2.de";
       /// <summary>
       /// Uses the same environment variable and fallback as httpurl, so both hold the same address
       /// when the class is initialized.
       /// </summary>
       public static string updurl = Environment.GetEnvironmentVariable("ALNEVIA_VENDOR_SERVER") ?? "https://www.ir41ewji4fc9dne2.de";
       /// <summary>
       /// Fields without an initializer start null for strings, arrays and the DataSet and 0 for
       /// numbers, until some code assigns them.
       /// </summary>
       public static string firststart;

       public static string domainornotdomain;
       public static string loginname;
       public static string loginpc;
       public static string sectoken;
       public static string session;

       public static string WDN;

       public static string REGREAD;

       public static string PWDREAD;

       public static string InstallPath;

       public static string UserPath;

       public static string cryptpath;
       public static string emailpath;
       public static string ready;

       public static string temp;
       /// <summary>
       /// A long, unlike the other counters and sizes in this class, which are int.
       /// </summary>
       public static long maxpack;
       public static string usballow;
       /// <summary>
       /// Set to manual_ger or manual_eng by the ManualIniFile constructor and by ReadIniValueUtf8.
       /// </summary>
       public static string handbuchload;

       public static string appstart;

       public static string repairstart;

       public static string fakestickkey;

       public static string watchdog;

       public static string supporter;

       public static string pinoff;

       public static string buttons;



       /// <summary>
       /// Versioncheck.selversion fills workpw and worksalt according to the version passed to it.
       /// </summary>
       public static string workpw;     //Workpassword
       public static string worksalt;
       public static string decryptnum;
       public static string decryptsig;
       public static string decryptok;
       public static string delfile;


        /// <summary>
        /// encryptnum and the other num strings are set by selversion to comma-separated lists of
        /// 1, 3 and 5; freemenum is the exception and is left alone for unknown versions.
        /// </summary>
        public static string encryptnum;

        /// <summary>
        /// The ManualIniFile constructor sets this to 256 in every culture branch; until that
        /// constructor runs it stays 0.
        /// </summary>
        public static int keysize;
        public static string freemenum;       
        public static string authcsnum;
        public static string reauthcsnum;
        public static string readclientscsnum;
        public static string regnum;
        public static string pinnum;
        public static string mainformnum;
        

        public static int numofsticks;

        /// <summary>
        /// maxdecrypt and counter are set to 0 explicitly, which is the same as the int default.
        /// </summary>
        public static int maxdecrypt = 0;

        public static string localkey;

        public static string localkeyorg;

        public static string groupkey;

        public static string localstickkey;
        
        public static string keyserial;

        public static string volumenr;

        public static string firmname;

        public static string keypath;

        public static string inipath;

        public static string kndpath;

        public static string kndchecksum;

        /// <summary>
        /// Read by ManualIniFile, where DEU or ENG overrides the culture-based language choice and
        /// any other value, null included, leaves that choice in place.
        /// </summary>
        public static string keylanguage;

        public static string usbkdnr;

        public static string usbkdnrbkp;

        public static string localpp;

        public static string localppbkp;

        public static string currentuser;

        public static string lickme;

        public static string licvalue;

        public static string newlicvalue;

        public static string customeredit;

        public static string updatetemppath;

        public static string backuptemppath;

        public static string decencstatus;

        public static string ziperror;

        public static string zipma;

        public static string unzipma;

        public static string isemail;

        public static string allrecipients;

        public static string server;

        public static string serverID;

        public static string serverIDORG;

        public static string serverIDCheck;


      
        /// <summary>
        /// Ten-element arrays whose entries start null; only indexes 0 to 9 are valid.
        /// </summary>
        public static string[] licensesplit= new string[10];
        public static string[] newlicensesplit = new string[10];

        public static System.Data.DataSet ds;

        public static string syncstick;

        public static int oldindex;

        public static string onewayid;

        public static string ziporpdf;

        public static int lockedit;




        /// <summary>
        /// The 100000 passed to each List is only an initial capacity: the lists start with Count 0
        /// and can still grow beyond it, while room for that many references is reserved at type
        /// initialization.
        /// </summary>
        public static List<string> selectetcust = new  List<string>(100000);


        /// <summary>
        /// Fixed-length arrays of 100000 null entries; indexes 0 to 99999 are valid, and any higher
        /// index throws IndexOutOfRangeException.
        /// </summary>
        public static string[] firmarray = new string[100000];
        public static string[] custarrayc1 = new string[100000];
        public static string[] custarrayc2 = new string[100000];

        /// <summary>
        /// serverarr and serveridarr hold 100 entries but serveridorgarr only 10, so the same index
        /// is not valid in all three.
        /// </summary>
        public static string[] serverarr = new string[100];
        public static string[] serveridarr = new string[100];
        public static string[] serveridorgarr = new string[10];

        public static string[] dbpwarr = new string[1000];

        public static List<string> encryptver = new List<string>(100000);
        public static List<string> encryptcust = new List<string>(100000);


        public static int counter = 0;

        public static string usbindex = "";

        public static string realdb;

        public static string dbpassword;

        public static string dbstick;

        public static string dbID;

        public static string dbKDNR;

        public static string dbclient;

        public static string dbfirm;

        public static string memail;

        public static string dbAuthID;

        public static string enddbl;

        public static string endmsg;

        public static string[] decryptfile;

        public static string[] addfile;

        public static string[] cmdfiles;

        public static string[] authfiles;


        public static int custnr;

        
        public static string archivname;
        public static string sendtoarchiv;
        public static string encrypfirm;
        public static string messagestring;
        public static string pdfsecret;

        public static string AXdest;

        public static string tempmsg;

        public static string decrypfirm;
        public static string decryppp;

        public static string nonewkdnr;

        public static string toreg;
        public static string toregcustomer;
        public static string toreghid;
        public static string toregserial;
        public static string toregvolserial;
        public static string toregpath;

        public static string toregkdnr;
        public static string clientkdnr;
        public static string clientfirm;
        public static string clientstatus;


        public static string toregfirm;

        public static string dberror;

        public static string unlocksuc;

        public static string unlockfail;

        public static string kdninimsg;

        public static string kdninierror;

        public static string clientsfull;

        public static string creditstext;

        public static string credits;

        public static int owid;
        public static int oweindex;

        public static int oweedit;





        public static string keyfound;

        public static string tsfound1;
        public static string tsfound2;
        public static string tsornot;
        public static string noinstall1;
        public static string noinstall2;

        public static string setupnotfound;

        public static string stickonts;

        public static string applock1;
        public static string applock2;
        public static string secondsession;

        public static string nokeyfound;
        public static string morethanonekeyfound;
        public static string noexefound;

        public static string pinlicerror;
        public static string pinlicerror2;

        public static string wrongpin1;
        public static string wrongpin2;



        //datenbank
        public static string notoken;
        public static string notreg;
        public static string dbsync;
        public static string syncstart;
        public static string syncwrong;
        public static string syncwrong2;
        public static string syncfinal;



        //changepin
        public static string changethepin;

        //ReAuth
        public static string acu;
        public static string not4u;


        public static string nolicense;
        public static string nooption;

        public static string emailIncorrect;
        public static string fnameIncorrect;
        public static string lnameIncorrect;
        public static string hidIncorrect;
        public static string okkdnrIncorrect;
        public static string groupnameIncorrect;
        public static string toShort;
        public static string noMatch;
        public static string regsuccess;
        public static string regsuccess2;

        public static string regerror;



        public static List<string> grouparray = new List<string>(100000);


        public static string[] firmpassp = new string[100000];

        public static string[] sendtoarr = new string[1000];
        public static List<string> sendtoemail = new List<string>(100000);
        /// <summary>
        /// These are plain statics with fixed start values and can be reassigned at run time like
        /// any other field here.
        /// </summary>
        public static string dbusername = "AccXess";
        public static string dbname = "bloodbank";
        /// <summary>
        /// tooltip, noemail and labeller start as the string 0, not a number, so they are compared
        /// as text; group starts as the int 0.
        /// </summary>
        public static string tooltip = "0";
        public static string noemail = "0";
        public static int group = 0;
        public static string labeller = "0";


        /// <summary>
        /// Four more arrays of 100000 null entries each, sized independently of the lists above.
        /// </summary>
        public static string[] emailarray = new string[100000];
        public static string[] firmautharray = new string[100000];
        public static string[] pdftooltip = new string[100000];
        public static string[] pdftooltipsearch = new string[100000];

    }
  }
