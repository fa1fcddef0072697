namespace gaf.genCore.circuit.xml.jaxb
{
	/// <summary>
	/// Java class Item.
	/// 
	/// <p>
	/// The following schema fragment specifies the expected content contained within this
	/// class.
	/// <pre>
	/// &lt;complexType>
	///   &lt;complexContent>
	///     &lt;restriction base="{http://www.w3.org/2001/XMLSchema}anyType">
	///       &lt;sequence>
	///         &lt;element name="param" type="{http://www.w3.org/2001/XMLSchema}string" maxOccurs="unbounded"/>
	///         &lt;element name="item" type="{}Item" maxOccurs="unbounded"/>
	///       &lt;/sequence>
	///       &lt;attribute name="class"&gt;
	///         &lt;simpleType>
	///           &lt;restriction base="{http://www.w3.org/2001/XMLSchema}string">
	///             &lt;pattern value="([a-zA-Z][a-zA-Z0-9_]*\.)*[a-zA-Z][a-zA-Z0-9_]*"/>
	///           &lt;/restriction>
	///         &lt;/simpleType>
	///       &lt;/attribute>
	///     &lt;/restriction>
	///   &lt;/complexContent>
	/// &lt;/complexType>
	/// </pre>
	/// </p>
	/// 
	/// 
	/// </summary>

	/// <summary>
	/// Puts returned item inside of circuit with Id
	/// </summary>
	public interface Item
	{
        /// <summary>
        /// Accessors match the Item schema: param list, class name, a listen flag and a decimal Id.
        /// </summary>
        bool isListen();
        void setListen(bool new_value);
        System.Collections.IList getParam();
        /// <summary>
        /// The class name should match the schema pattern of dot-separated identifiers, each
        /// starting with a letter.
        /// </summary>
        string getClassName();
        void setClassName(string new_value);
        /// <summary>
        /// The Id is a decimal, the usual mapping of an unbounded XML Schema integer.
        /// </summary>
        decimal getId();
        void setId(decimal new_value);
    }
}
