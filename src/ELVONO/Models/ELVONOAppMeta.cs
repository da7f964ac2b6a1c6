/*
 * Model of the app's settings, from CDN and avatar locations to the per-room user limit, that
 * callers can only read. Protected setters leave filling it to subclasses such as
 * ELVONOAppMetaImpl, which parses JSON.
 */
using ELVONO.FIZZJSON;
using System.Collections.Generic;

namespace ELVONO.Models
{
    public abstract class ELVONOAppMeta : ELVONOObject
    {
        protected ELVONOAppMeta() { }

        public string PublicCDN { get; protected set; }
        public string AvatarUri { get; protected set; }
        public string AppName { get; protected set; }
        public string AppId { get; protected set; }
        public string DefaultUserNick { get; protected set; }
        public bool IsTranslationEnabled { get; protected set; }
        public List<ELVONOAvatarInfo> Avatars { get; protected set; }
        public int RoomUserLimit { get; protected set; }
        public string DevMeta { get; protected set; }
    };
}
