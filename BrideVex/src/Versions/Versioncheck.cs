/*
 * Maps a version string to a set of shared settings in variablen and returns the version it
 * recognized, or ERROR. Callers that need the number lists, workpw or worksalt to hold values must
 * call selversion first.
 */
using USBDEVINFO;

namespace Versions
{
    public class Versioncheck
    {
        public Versioncheck()
        {

        }

        /// <summary>
        /// Matching is exact and ordinal, so only 1.2, 1.1, 1.0 and 0.9 are recognized; 1.2.5, or
        /// 1.2 with a trailing space, falls to the default. A null argument also reaches the
        /// default, because a switch on a null string matches no case.
        /// </summary>
        public string selversion(string ver)
        {
            switch (ver)
            {
                case "1.2":
                    // The lists are comma-separated strings whose lengths differ: regnum and
                    // pinnum have 4 elements, encryptnum 7 and decryptnum 10.
                    variablen.freemenum = "1";
                    variablen.regnum = "1,1,3,3";
                    variablen.pinnum = "1,3,3,3";
                    variablen.mainformnum = "1,3,3,1,1,1,1,3,3,3,5,1,1,1,3,3,3,3,3,3,3,3,3,3,3,3,5,3,1,3,3,3,5";
                    variablen.encryptnum = "3,1,1,5,1,5,5";
                    variablen.decryptnum = "3,5,1,1,3,3,5,1,5,1";
                    variablen.authcsnum = "5,3,3,3,3,3";
                    variablen.reauthcsnum = "5,3,3,3,1";
                    variablen.readclientscsnum = "3";
                    variablen.workpw = "PASSWORD_PLACEHOLDER";
                    variablen.worksalt = "SALT_PLACEHOLDER";
                    return "1.2";

                // The 1.1, 1.0 and 0.9 branches assign exactly the values of the 1.2 branch; only
                // the returned string differs.
                case "1.1":
                    variablen.freemenum = "1";
                    variablen.regnum = "1,1,3,3";
                    variablen.pinnum = "1,3,3,3";
                    variablen.mainformnum = "1,3,3,1,1,1,1,3,3,3,5,1,1,1,3,3,3,3,3,3,3,3,3,3,3,3,5,3,1,3,3,3,5";
                    variablen.encryptnum = "3,1,1,5,1,5,5";
                    variablen.decryptnum = "3,5,1,1,3,3,5,1,5,1";
                    variablen.authcsnum = "5,3,3,3,3,3";
                    variablen.reauthcsnum = "5,3,3,3,1";
                    variablen.readclientscsnum = "3";
                    variablen.workpw = "PASSWORD_PLACEHOLDER";
                    variablen.worksalt = "SALT_PLACEHOLDER";
                    return "1.1";

                case "1.0":
                    variablen.freemenum = "1";
                    variablen.regnum = "1,1,3,3";
                    variablen.pinnum = "1,3,3,3";
                    variablen.mainformnum = "1,3,3,1,1,1,1,3,3,3,5,1,1,1,3,3,3,3,3,3,3,3,3,3,3,3,5,3,1,3,3,3,5";
                    variablen.encryptnum = "3,1,1,5,1,5,5";
                    variablen.decryptnum = "3,5,1,1,3,3,5,1,5,1";
                    variablen.authcsnum = "5,3,3,3,3,3";
                    variablen.reauthcsnum = "5,3,3,3,1"; 
                    variablen.readclientscsnum = "3";
                    variablen.workpw = "PASSWORD_PLACEHOLDER";
                    variablen.worksalt = "SALT_PLACEHOLDER";
                    return "1.0";

                case "0.9":
                    variablen.freemenum = "1";
                    variablen.regnum = "1,1,3,3";
                    variablen.pinnum = "1,3,3,3";
                    variablen.mainformnum = "1,3,3,1,1,1,1,3,3,3,5,1,1,1,3,3,3,3,3,3,3,3,3,3,3,3,5,3,1,3,3,3,5";
                    variablen.encryptnum = "3,1,1,5,1,5,5";
                    variablen.decryptnum = "3,5,1,1,3,3,5,1,5,1";
                    variablen.authcsnum = "5,3,3,3,3,3";
                    variablen.reauthcsnum = "5,3,3,3,1";
                    variablen.readclientscsnum = "3";
                    variablen.workpw = "PASSWORD_PLACEHOLDER";
                    variablen.worksalt = "SALT_PLACEHOLDER";
                    return "0.9";





                // The fallback leaves freemenum unchanged, so it keeps any earlier value or stays
                // null. It sets workpw and worksalt to a run of X characters and returns ERROR,
                // which is how callers can tell the version was unknown. For example,
                // selversion(variablen.Version) with 1.2.5 returns ERROR, while
                // selversion(variablen.maxvs) returns 1.2.
                default:
                    variablen.regnum = "1,1,3,3";
                    variablen.pinnum = "1,3,3,3";
                    variablen.mainformnum = "1,3,3,1,1,1,1,3,3,3,5,1,1,1,3,3,3,3,3,3,3,3,3,3,3,3,5,3,1,3,3,3,5";
                    variablen.encryptnum = "3,1,1,5,1,5,5";
                    variablen.decryptnum = "3,5,1,1,3,3,5,1,5,1";
                    variablen.authcsnum = "5,3,3,3,3,3";
                    variablen.reauthcsnum =  "5,3,3,3,1";

                    variablen.readclientscsnum = "3";
                    variablen.workpw = "XXXXXXXXXX";
                    variablen.worksalt = "XXXXXXXXXX";
                    return "ERROR";
          }
        }











    }
}
