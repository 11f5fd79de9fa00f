using System.Collections.Generic;

namespace PRW.Application.Classes
{
    /// <summary>One entry of the survey tree (Properties.Resources.survey_tree): a problem area and its sub-areas.</summary>
    public class SurveyItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<SurveyItem> Children { get; set; } = new List<SurveyItem>();
        public bool HasChildren => Children != null && Children.Count > 0;
    }

    /// <summary>A survey tree entry in the flat list of the page step; root entries have no parent.</summary>
    public class SurveyNode
    {
        public int NodeId { get; set; }
        public int? ParentNodeId { get; set; }
        public string Text { get; set; }
    }

    /// <summary>One element of a described problem's path through the survey tree.</summary>
    public class ProblemSource
    {
        public int Id { get; set; }
        public string SourceName { get; set; }
    }
}
