/*
 * Builds file paths from two roots: shipped master files under a master folder beside the
 * application base directory, and user-editable files under a userdefined folder inside
 * DataFolder.UserFolder. Each path is recomputed from its root on every property read, so nothing
 * is cached.
 */
using System.IO;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public static class MasterFolder
    {
        /// <summary>
        /// All shipped masters sit under "master" next to the executable (the application base,
        /// which is also right when the code is hosted, as by the tests). The user copies are under
        /// the user data folder.
        /// </summary>
        public static string MasterPath
        {
            get { return Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "master"); }
        }

        public static string GovernmentDiseasePathName
        {
            // Path.Combine keeps the embedded backslash, so this path points to b.txt inside a gov
            // subfolder of the master folder.
            get { return Path.Combine(MasterPath, "gov\\b.txt"); }
        }

        public static string TreatmentMasterPathName
        {
            get { return Path.Combine(MasterPath, "treatment.xml"); }
        }
        public static string DiseaseMasterPathName
        {
            get { return Path.Combine(MasterPath, "disease.xml"); }
        }
        public static string DiseaseGroupPathName
        {
            get { return Path.Combine(MasterPath, "diseasegroup.xml"); }
        }
        public static string OrthodonticGroupPathName
        {
            get { return Path.Combine(MasterPath, "Orthodonticgroup.xml"); }
        }
        public static string FollowCompanionPathName
        {
            get { return Path.Combine(MasterPath, "followcompanion.xml"); }
        }
        public static string ChangeCompanionPathName
        {
            get { return Path.Combine(MasterPath, "changecompanion.xml"); }
        }

        public static string Nation
        {
            get { return Path.Combine(MasterPath, "nation.ini"); }
        }

        /// <summary>
        /// strGen names a subfolder of the master folder. For a generation named g, the result is
        /// master\g\activity.xml under the base directory.
        /// </summary>
        public static string GetActivityPathName(string strGen)
        {
            return Path.Combine(MasterPath, Path.Combine(strGen, "activity.xml"));
        }
    }
    public static class UserDefinedFolder
    {
        public static string FolderName
        {
            // Every other user path in this class is built on this folder, which Master.Load
            // creates when it is missing.
            get { return Path.Combine(DataFolder.UserFolder, "userdefined"); }
        }
        public static string ActivityPathName
        {
            get { return Path.Combine(FolderName, "activity.xml"); }
        }
        public static string CommentMasterPathName
        {
            get { return Path.Combine(FolderName, "comment.xml"); }
        }
        /// <summary>
        /// Uses the same file name as the shipped group file but lives in the user folder, where
        /// Master.Load seeds it from the shipped user\diseasegroup.xml. The user's own groups are
        /// kept in a separately named file below.
        /// </summary>
        public static string MostRecentUseDiseaseGroupPathName
        {
            get { return Path.Combine(FolderName, "diseasegroup.xml"); }
        }
        public static string DiseaseMasterPathName
        {
            get { return Path.Combine(FolderName, "disease.xml"); }
        }

        public static string DiseaseGroupPathName
        {
            get { return Path.Combine(FolderName, "userdiseasegroup.xml"); }
        }
        public static string OrderList
        {
            get { return Path.Combine(FolderName, "orderlist.xml"); }
        }
        public static string TreatmentOrder
        {
            get { return Path.Combine(FolderName, "treatmentorder.xml"); }
        }
        public static string UnusedDiseasePathName
        {
            get { return Path.Combine(FolderName, "unuseddisease.xml"); }
        }

        public static string LaughingGasTablePathName
        {
            // Master reads and writes this file in its LaughingGasTable load and save, and the
            // save goes through a temporary file.
            get { return Path.Combine(FolderName, "is.xml"); }
        }
        public static string MedicinePathName
        {
            get { return Path.Combine(FolderName, "medicine.bin"); }
        }
        public static string PrescriptionPathName
        {
            get { return Path.Combine(FolderName, "prescription.bin"); }
        }
        public static string VariousMasterPathName
        {
            get { return Path.Combine(FolderName, "variousmaster.xml"); }
        }
        public static string ExclusiveCondition
        {
            get { return Path.Combine(FolderName, "exclusivecondition.xml"); }
        }
        public static string CheckTablePathName
        {
            get { return Path.Combine(FolderName, "checktable.xml"); }
        }

        public static string ExternalProgramRole
        {
            get { return Path.Combine(FolderName, "eprole.xml"); }
        }
    }
}
