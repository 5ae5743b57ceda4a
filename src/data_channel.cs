/*
 * Maps the channel_lineup XML document onto classes for XmlSerializer. The root channel_lineup
 * holds ServiceProvider elements, roomtype elements that each list channel elements with their
 * program children, and program_data elements that hold type_map and channel lists. Attributes
 * become string properties and repeated child elements become List properties. Every constructor
 * that owns a list creates it empty, so an element with no such children reads back with an empty
 * list rather than null. GarneliaSession.ChannelLineUpCollection holds one such tree.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

namespace SolnoLin
{
    /// <summary>
    /// The same class serves channel elements under both roomtype and program_data, so a change to
    /// its attributes affects both places.
    /// </summary>
    [Serializable]   
    public class channel 
    {
        
    	private string modulationField;
    
    	private string antenna_typeField;
    
    	private string frequencyField;

    	private string qam_minorField;

        private string qam_majorField;

        private string channel_descField;

        private string channel_nameField;

        private string channel_numberField;

        private string idField;

        private List<program> programField;

        /// <summary>
        /// Creating the list here lets code call Program.Add on a new channel without a null check,
        /// and a channel element with no program children reads back with an empty list.
        /// </summary>
        public channel()
        {
            this.Program = new List<program>();
        }

    	[System.Xml.Serialization.XmlAttribute("modulation")]
    	public string modulation 
        {
    		get 
            {
    			return this.modulationField;
    		}
    		set 
            {
    			this.modulationField = value;
    		}
    	}

        /// <summary>
        /// XmlSerializer calls a public bool method named ShouldSerialize plus the property name
        /// and skips writing that member when it returns false. Each such method in this class
        /// follows that pattern, so a null attribute is left out of the output.
        /// </summary>
        public bool ShouldSerializemodulation()
        {
            return this.modulation != null;
        }   
    	
    	[System.Xml.Serialization.XmlAttribute("antenna_type")]
    	public string antenna_type 
        {
    		get 
            {
    			return this.antenna_typeField;
    		}
    		set 
            {
    			this.antenna_typeField = value;
    		}
    	}

        public bool ShouldSerializeantenna_type()
        {
            return this.antenna_type != null;
        }

    	[System.Xml.Serialization.XmlAttribute("frequency")]
    	public string frequency 
        {
    		get 
            {
    			return this.frequencyField;
    		}
    		set 
            {
    			this.frequencyField = value;
    		}
    	}

        public bool ShouldSerializefrequency()
        {
            return this.frequency != null;
        }
        
    	[System.Xml.Serialization.XmlAttribute("qam_minor")]
    	public string qam_minor {
    		get {
    			return this.qam_minorField;
    		}
    		set {
    			this.qam_minorField = value;
    		}
    	}

        public bool ShouldSerializeqam_minor()
        {
            return this.qam_minor != null;
        }

        [System.Xml.Serialization.XmlAttribute("qam_major")]
    	public string qam_major {
    		get {
    			return this.qam_majorField;
    		}
    		set {
    			this.qam_majorField = value;
    		}
    	}

        public bool ShouldSerializeqam_major()
        {
            return this.qam_major != null;
        }

    	[System.Xml.Serialization.XmlAttribute("channel_desc")]
    	public string channel_desc {
    		get {
    			return this.channel_descField;
    		}
    		set {
    			this.channel_descField = value;
    		}
    	}

        public bool ShouldSerializechannel_desc()
        {
            return this.channel_desc != null;
        }

    	[System.Xml.Serialization.XmlAttribute("channel_name")]
    	public string channel_name {
    		get {
    			return this.channel_nameField;
    		}
    		set {
    			this.channel_nameField = value;
    		}
    	}

        public bool ShouldSerializechannel_name()
        {
            return this.channel_name != null;
        }

    	[System.Xml.Serialization.XmlAttribute("channel_number")]
    	public string channel_number {
    		get {
    			return this.channel_numberField;
    		}
    		set {
    			this.channel_numberField = value;
    		}
    	}

        public bool ShouldSerializechannel_number()
        {
            return this.channel_number != null;
        }

    	[System.Xml.Serialization.XmlAttribute("id")]
    	public string id {
    		get {
    			return this.idField;
    		}
    		set {
    			this.idField = value;
    		}
    	}

        public bool ShouldSerializeid()
        {
            return this.id != null;
        }

    	/// <summary>
    	/// Each program child is mapped straight into this list with no wrapper element, so program
    	/// elements sit directly inside channel.
    	/// </summary>
    	[System.Xml.Serialization.XmlElement("program")]
    	public List<program> Program {
    		get {
    			return this.programField;
    		}
    		set {
    			this.programField = value;
    		}
    	}

        /// <summary>
        /// Only a null list suppresses output; an empty list is not null and simply writes no
        /// program elements.
        /// </summary>
        public bool ShouldSerializeProgram()
        {
            return this.Program != null;
        }
    }

    /// <summary>
    /// Unlike channel, id here has no XmlAttribute, so by default XmlSerializer reads and writes it
    /// as a child element named id rather than as an attribute.
    /// </summary>
    [Serializable]    
    public class channel1 
    {
    	
    	private string idField;
        
    	private List<program> programField;

        public channel1()
        {
            this.Program = new List<program>();
        }

    	public string id {
    		get {
    			return this.idField;
    		}
    		set {
    			this.idField = value;
    		}
    	}

    	[System.Xml.Serialization.XmlElement("program")]
    	public List<program> Program {
    		get {
    			return this.programField;
    		}
    		set {
    			this.programField = value;
    		}
    	}
    }

    /// <summary>
    /// Carries only a name attribute; the public parameterless constructor is the form
    /// XmlSerializer needs to create instances.
    /// </summary>
    [Serializable]
    public class ServiceProvider 
    {
    	
    	private string nameField;
    	
    	[System.Xml.Serialization.XmlAttribute("name")]
    	public string name {
    		get {
    			return this.nameField;
    		}
    		set {
    			this.nameField = value;
    		}
    	}

        public ServiceProvider()
    	{
    	}    
    }

    /// <summary>
    /// Every attribute, including start, rating and duration, is kept as a string, so no date, time
    /// or number parsing happens on load. Unlike channel, this class has no ShouldSerialize
    /// methods.
    /// </summary>
    [Serializable]
    public class program 
     {
    	
    	private string titleField;
    	
    	private string idField;
    	
    	private string genre_idField;
    	
    	private string startField;

    	private string synopsisField;
        
    	private string ratingField;
        
    	private string durationField;

    	[System.Xml.Serialization.XmlAttribute("title")]
    	public string title 
        {
    		get 
            {
    			return this.titleField;
    		}
    		set 
            {
    			this.titleField = value;
    		}
    	}
    	
    	[System.Xml.Serialization.XmlAttribute("id")]
    	public string id 
        {
    		get 
            {
    			return this.idField;
    		}
    		set 
            {
    			this.idField = value;
    		}
    	}
    	
    	[System.Xml.Serialization.XmlAttribute("genre_id")]
    	public string genre_id 
        {
    		get 
            {
    			return this.genre_idField;
    		}
    		set 
            {
    			this.genre_idField = value;
    		}
    	}
    	
    	[System.Xml.Serialization.XmlAttribute("start")]
    	public string start {
    		get {
    			return this.startField;
    		}
    		set {
    			this.startField = value;
    		}
    	}
        
    	[System.Xml.Serialization.XmlAttribute("synopsis")]
    	public string synopsis 
        {
    		get 
            {
    			return this.synopsisField;
    		}
    		set 
            {
    			this.synopsisField = value;
    		}
    	}
    	
    	[System.Xml.Serialization.XmlAttribute("rating")]
    	public string rating 
        {
    		get 
            {
    			return this.ratingField;
    		}
    		set 
            {
    			this.ratingField = value;
    		}
    	}
    	
    	[System.Xml.Serialization.XmlAttribute("duration")]
    	public string duration 
        {
    		get 
            {
    			return this.durationField;
    		}
    		set 
            {
    			this.durationField = value;
    		}
    	}
    }

    /// <summary>
    /// Holds two independent lists. Channel1 maps channel elements to the channel class, not to the
    /// class named channel1.
    /// </summary>
    [Serializable]
    public class program_data 
    {
    	
    	private List<type_map> type_mapField;
        
    	private List<channel> channelField;

        public program_data()
        {
            this.Type_map = new List<type_map>();
            this.Channel1 = new List<channel>();
        }

    	[System.Xml.Serialization.XmlElement("type_map")]
    	public List<type_map> Type_map {
    		get {
    			return this.type_mapField;
    		}
    		set {
    			this.type_mapField = value;
    		}
    	}

    	[System.Xml.Serialization.XmlElement("channel")]
    	public List<channel> Channel1{
    		get {
    			return this.channelField;
    		}
    		set {
    			this.channelField = value;
    		}
    	}
    }

    /// <summary>
    /// Only wraps a list of type elements; a type_map with no type children reads back with an
    /// empty list.
    /// </summary>
    [Serializable]
    public class type_map 
     {
    	
    	private List<type> typeField;

        public type_map()
        {
            this.Type = new List<type>();
        }
    	
    	[System.Xml.Serialization.XmlElement("type")]
    	public List<type> Type {
    		get {
    			return this.typeField;
    		}
    		set {
    			this.typeField = value;
    		}
    	}
    }

    /// <summary>
    /// Pairs a name with a genre_id string; program carries an attribute of the same name, and
    /// nothing here enforces that the values match.
    /// </summary>
    [Serializable]
    public class type 
    {
    	
    	private string nameField;
    	
    	private string genre_idField;
    	
    	[System.Xml.Serialization.XmlAttribute("name")]
    	public string name 
        {
    		get 
            {
    			return this.nameField;
    		}
    		set 
            {
    			this.nameField = value;
    		}
    	}

    	[System.Xml.Serialization.XmlAttribute("genre_id")]
    	public string genre_id {
    		get {
    			return this.genre_idField;
    		}
    		set {
    			this.genre_idField = value;
    		}
    	}
    }

    /// <summary>
    /// Groups channels under a name attribute; the constructor's empty list lets callers add
    /// channels without a null check.
    /// </summary>
    [Serializable]
    public class roomtype 
    {
    	
    	private string nameField;
    	
    	private List<channel> channelField;

        public roomtype()
        {
            this.Channel = new List<channel>();
        }

    	[System.Xml.Serialization.XmlAttribute("name")]
    	public string name 
        {
    		get 
            {
    			return this.nameField;
    		}
    		set 
            {
    			this.nameField = value;
    		}
    	}

    	[System.Xml.Serialization.XmlElement("channel")]
    	public List<channel> Channel 
        {
    		get 
            {
    			return this.channelField;
    		}
    		set 
            {
    			this.channelField = value;
    		}
    	}
    }

    /// <summary>
    /// The document root must be named channel_lineup with no namespace; XmlSerializer rejects a
    /// root with any other name or namespace when mapping to this class.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("channel_lineup", Namespace = "", IsNullable = false)]
    public class channel_lineup 
    {
    	
        private List<ServiceProvider> ServiceProviderField;  

    	private List<roomtype> roomtypeField;
    	    	
        private List<program_data> program_dataField;

        /// <summary>
        /// All three lists start empty, so a new or deserialized lineup can be walked without null
        /// checks, unless a caller later assigns null through a setter.
        /// </summary>
        public channel_lineup()
        {
            this.ServiceProvider= new List<ServiceProvider>();
            this.RoomType = new List<roomtype>();
            this.Program_data = new List<program_data>();
        }

    	[System.Xml.Serialization.XmlElement("ServiceProvider")]
    	public List<ServiceProvider> ServiceProvider
        {
    		get 
            {
    			return this.ServiceProviderField;
    		}
    		set 
            {
    			this.ServiceProviderField = value;
    		}
    	}

    	[System.Xml.Serialization.XmlElement("roomtype")]
    	public List<roomtype> RoomType 
        {
    		get 
            {
    			return this.roomtypeField;
    		}
    		set 
            {
    			this.roomtypeField = value;
    		}
    	}   

    	/// <summary>
    	/// program_data elements sit directly under the root in any number, and each list keeps the
    	/// order its elements had in the document.
    	/// </summary>
    	[System.Xml.Serialization.XmlElement("program_data")]
    	public List<program_data> Program_data {
    		get {
    			return this.program_dataField;
    		}
    		set {
    			this.program_dataField = value;
    		}
    	}
    }
}
