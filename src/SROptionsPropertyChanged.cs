/// <summary>
/// Callback signature carrying the raising object and the name of the changed property.
/// </summary>
public delegate void SROptionsPropertyChanged(object sender, string propertyName);
