namespace taltalia.enums
{
    /// <summary>
    /// Тип выполняемой операции для строк БД под управлением EntityFramework данный Enum показывает операнд SQL запроса
    /// </summary>
    public enum SQLstate { none, update, insert }    
}
