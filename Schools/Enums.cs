namespace Schools
{
	/// <summary>
	/// Как открыт справочник: обычный просмотр, выбор записи или редактирование.
	/// </summary>
	public enum DictionaryShow
	{
		Normal,
		Select,
		SelectDialog,
		Admin,
		EditDictionary
	}

	/// <summary>
	/// Справочник, который выгружается в файл или загружается из файла.
	/// </summary>
	public enum DictionaryType
	{
		CuratorTypes,
		SchoolType,
		Propriety,
		SOATO,
		DocumentTypes,
		EducationLevels
	}

	/// <summary>
	/// Добавление или изменение записи; Add и New означают одно и то же.
	/// </summary>
	public enum SchoolMode
	{
		Add,
		New = Add,
		Edit
	}

	public enum DocumentMode
	{
		New,
		Update
	}

	/// <summary>
	/// Уровень протокола. frmExportResult и frmProtocol называют одни и те же уровни по-разному.
	/// </summary>
	public enum ProtocolLevel
	{
		Country,
		Republic = Country,
		Oblast,
		Rajon,
		Rajons = Rajon,
		Region,
		UVZ = Region
	}
}
