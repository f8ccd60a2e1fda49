namespace A
{
    /// <summary>
    /// An id with its name, as a list shows it: an operator, a role or a protocol choice.
    /// </summary>
    public class AccessEntry
    {
        private int id;
        private string name;

        public AccessEntry()
        {
        }

        public AccessEntry(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public int GetId()
        {
            return id;
        }

        public void SetId(int id)
        {
            this.id = id;
        }

        public void SetName(string name)
        {
            this.name = name;
        }

        public string GetName()
        {
            return name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
