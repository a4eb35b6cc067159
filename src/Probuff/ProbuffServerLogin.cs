/*
 * protobuf-net contract classes for the payloads that NetMessage carries. Each ProtoContract maps
 * its properties to numbered fields. On the wire the number identifies a field, not the name, so
 * the numbers must match the definition the other side uses. Every class also implements
 * IExtensible, so fields it does not recognise are kept while reading instead of being lost.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;


namespace Probuff {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCServerError")]
    public class GCServerError : global::ProtoBuf.IExtensible {
        private int _errorCode;
        /// <summary>
        /// TwosComplement writes the int as a plain varint, so a negative code takes ten bytes.
        /// IsRequired makes protobuf-net write the field even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int errorCode {
            get {
                return _errorCode;
            }
            set {
                _errorCode = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Gives protobuf-net the holder for unrecognised fields and creates it only when
        /// createIfMissing is true; every class below repeats this pattern.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }
    /// <summary>
    /// Three required string fields, numbered 1 to 3: userName, password and source.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGRegister")]
    public class CGRegister : global::ProtoBuf.IExtensible {
        private string _userName;
        /// <summary>
        /// The Default format for a string means a length-prefixed UTF-8 value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string userName {
            get {
                return _userName;
            }
            set {
                _userName = value;
            }
        }
        private string _password;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string password {
            get {
                return _password;
            }
            set {
                _password = value;
            }
        }
        private string _source;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string source {
            get {
                return _source;
            }
            set {
                _source = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }
    /// <summary>
    /// Its field numbers differ from CGRegister's: result is 1, userName is 2 and source is 3.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCRegisterResult")]
    public class GCRegisterResult : global::ProtoBuf.IExtensible {
        private bool _result;
        /// <summary>
        /// A bool in the Default format is a varint of 0 or 1, and IsRequired writes it even when
        /// it is false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result {
            get {
                return _result;
            }
            set {
                _result = value;
            }
        }
        private string _userName;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string userName {
            get {
                return _userName;
            }
            set {
                _userName = value;
            }
        }
        private string _source;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string source {
            get {
                return _source;
            }
            set {
                _source = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }

    /// <summary>
    /// It declares no fields, so with no extension data it serializes to zero bytes and only its
    /// message ID carries meaning. Its NetMessage frame then has a length of 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCProcessFailed")]
    public class GCProcessFailed : global::ProtoBuf.IExtensible {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject,
                    createIfMissing);
        }
    }


    /// <summary>
    /// One entry of a score list; all three of its fields are required.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerScore")]
    public class PlayerScore : global::ProtoBuf.IExtensible
    {
        private string _userName;
        /// <summary>
        /// userName is field 1 here, but field 3 in CGScoreList; each class decodes the field by
        /// its own number.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string userName {
            get {
                return _userName;
            }
            set {
                _userName = value;
            }
        }

        private string _userUUID;
        /// <summary>
        /// userUUID is field 2 here, but field 1 in CGScoreList.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"userUUID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string userUUID
        {
            get
            {
                return _userUUID;
            }
            set
            {
                _userUUID = value;
            }
        }

        private int _userScore;
        /// <summary>
        /// Encoded as a plain varint, like errorCode.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"userScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int userScore
        {
            get
            {
                return _userScore;
            }
            set
            {
                _userScore = value;
            }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Only userUUID is required; userScore and userName are optional, with defaults of 0 and "".
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGScoreList")]
    public class CGScoreList : global::ProtoBuf.IExtensible
    {
        private string _userUUID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userUUID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string userUUID
        {
            get
            {
                return _userUUID;
            }
            set
            {
                _userUUID = value;
            }
        }

        private int _userScore;
        /// <summary>
        /// With a DefaultValue of 0, protobuf-net leaves this field out when the score is 0. A
        /// reader that finds no field 2 keeps 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"userScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int userScore
        {
            get
            {
                return _userScore;
            }
            set
            {
                _userScore = value;
            }
        }

        /// <summary>
        /// Starts as "" so an unset name matches the declared default and is left out of the
        /// output. Reading bytes without field 3 keeps "".
        /// </summary>
        private string _userName = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string userName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
            }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds two repeated PlayerScore fields, numbered 1 and 2.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCScoreList")]
    public class GCScoreList : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The list is readonly and has no setter, so protobuf-net adds decoded entries to this
        /// existing list. An empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerScore> _allScores = new global::System.Collections.Generic.List<PlayerScore>();
        /// <summary>
        /// Each PlayerScore is written in list order as its own length-prefixed entry under field
        /// 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"allScores", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerScore> allScores
        {
            get { return _allScores; }
        }

        /// <summary>
        /// Works like allScores, under field 2.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerScore> _allScoresAround = new global::System.Collections.Generic.List<PlayerScore>();
        [global::ProtoBuf.ProtoMember(2, Name=@"allScoresAround", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerScore> allScoresAround
        {
            get { return _allScoresAround; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Like GCProcessFailed, it has no fields, so only its message ID is meaningful.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGShowInterAD")]
    public class CGShowInterAD : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Because of IsRequired its single field is always written, so even an isShow of false gives a
    /// two-byte payload.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCShowInterAD")]
    public class GCShowInterAD : global::ProtoBuf.IExtensible
    {
        private bool _isShow;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isShow", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isShow
        {
            get
            {
                return _isShow;
            }
            set
            {
                _isShow = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
