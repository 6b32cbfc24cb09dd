namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of a membership: a member (user or group) of a group. Changing the group or the member moves the membership.
    /// </summary>
    public class MemberEntryModel : LibraryEntryModel
    {
        #region Constants

        public const string PROPERTY_MEMBER = "Member";
        public const string PROPERTY_GROUP = "Group";

        #endregion

        #region Variables

        private IMember _member;
        private Group _group;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MemberEntryModel"/> class.
        /// </summary>
        /// <param name="member">The member.</param>
        /// <param name="group">The group it belongs to.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the membership cannot be changed.</param>
        public MemberEntryModel(IMember member, Group group, bool isReadOnly)
            : base(isReadOnly)
        {
            _member = member;
            _group = group;
        }

        #endregion

        #region Properties

        public IMember Member
        {
            get { return _member; }
            set
            {
                SetValue(PROPERTY_MEMBER, _member, value, v =>
                {
                    if (_group != null)
                    {
                        _group.Members.Remove(_member);
                        _group.Members.Add(v);
                    }

                    _member = v;
                });
            }
        }

        public Group Group
        {
            get { return _group; }
            set
            {
                SetValue(PROPERTY_GROUP, _group, value, v =>
                {
                    if (_group != null)
                    {
                        _group.Members.Remove(_member);
                    }

                    if (v != null)
                    {
                        v.Members.Add(_member);
                    }

                    _group = v;
                });
            }
        }

        #endregion
    }
}
