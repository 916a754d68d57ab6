/*
 * Serializable options object for category queries. It carries a licence packet, a user and three
 * counting flags, each a plain get/set over its own field. After construction the packet is null
 * and every flag is false. ToString writes one line per option through
 * ObjectServices.GetParamsString, in a fixed order.
 */
namespace LiftServicesDB.Profile
{
    using System.Text;
    using LiftServicesDB.EntityDataModel;
    using LiftServicesDB.Util;

    [System.Serializable]
    public class CategorieProfile
    {
        private LicencePacket m_oPacket;

        private UserExtension m_oUser;

        private bool m_bCountExercises;

        private bool m_bCountDocuments;

        private bool m_bCountOnlyUserOwned;
        /// <summary>
        /// IncludeProfile für Kategorien
        /// </summary>
        public CategorieProfile()
        {
        }

        /// <summary>
        /// Sets only the user; the packet stays null and all three flags stay false.
        /// </summary>
        public CategorieProfile(UserExtension oUser)
        {
            m_oUser = oUser;
        }

        public LicencePacket LicencePacket
        {
            get { return m_oPacket; }
            set { m_oPacket = value; }
        }

        public UserExtension User
        {
            get { return m_oUser; }
            set { m_oUser = value; }
        }

        public bool CountOnlyUserOwned
        {
            get { return m_bCountOnlyUserOwned; }
            set { m_bCountOnlyUserOwned = value; }
        }

        public bool CountExercises
        {
            get { return m_bCountExercises; }
            set { m_bCountExercises = value; }
        }

        public bool CountDocuments
        {
            get { return m_bCountDocuments; }
            set { m_bCountDocuments = value; }
        }

        /// <summary>
        /// Makes one AppendLine call per property, so the text ends with a line break. A null
        /// LicencePacket or User is passed to GetParamsString unchanged.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(ObjectServices.GetParamsString("LicencePacket", LicencePacket));
            sb.AppendLine(ObjectServices.GetParamsString("User", User));
            sb.AppendLine(ObjectServices.GetParamsString("CountOnlyUserOwned", CountOnlyUserOwned));
            sb.AppendLine(ObjectServices.GetParamsString("CountExercises", CountExercises));
            sb.AppendLine(ObjectServices.GetParamsString("CountDocuments", CountDocuments));
            return sb.ToString();
        }

        /// <summary>
        /// Returns the base object-identity hash, which matches the inherited reference Equals. Two
        /// profiles with the same settings therefore are not treated as equal keys in hashed
        /// collections.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
