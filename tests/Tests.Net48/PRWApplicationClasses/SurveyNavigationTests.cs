/*
 * Drives the problem-report survey. CreateSurvey fills a SurveyViewModel with a small item tree.
 * The tests move between the tree page, the info step and the summary with NextStep, PrevStep and
 * Up. DoneStep or OnCancel then decides whether a ProblemDescription lands in the collection
 * passed in, which the test keeps so it can check what the survey added.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PRW.Application.Classes;
using PRW.Application.Classes.Survey;
using Xunit;

namespace Tests.Net48.PRWApplicationClasses
{
    public class SurveyNavigationTests
    {
        /// <summary>
        /// Builds a tree node; its children become a List, which is empty when none are given.
        /// </summary>
        private static SurveyItem Item(int id, string name, params SurveyItem[] children)
        {
            return new SurveyItem { Id = id, Name = name, Children = children.ToList() };
        }

        // As Step2ProblemDescrViewModel.OnAddProblemCommand prepares it.
        private static SurveyViewModel CreateSurvey(ObservableCollection<ProblemDescription> descriptions)
        {
            var survey = new SurveyViewModel
            {
                ProblemsDescription = descriptions,
                Survey = new ObservableCollection<SurveyItem>
                {
                    Item(1, "Video", Item(11, "Live", Item(111, "No picture")), Item(12, "Playback")),
                    Item(2, "Other"),
                },
                Version = "7",
            };
            // CreateSurveyPages flattens the tree into SurveyPage, so it must run after Survey is
            // set.
            survey.CreateSurveyPages();
            return survey;
        }

        [Fact]
        public void NextPreviousDone_WalkThePagesAndAddTheDescription()
        {
            var descriptions = new ObservableCollection<ProblemDescription>();
            var survey = CreateSurvey(descriptions);

            // Depth-first order: Video, its child Live, Live's child No picture, then Playback,
            // then Other; top-level items have a null parent.
            Assert.Equal(new[] { 1, 11, 111, 12, 2 }, survey.SurveyPage.Select(n => n.NodeId));
            Assert.Equal(new int?[] { null, 1, 11, 1, null }, survey.SurveyPage.Select(n => n.ParentNodeId));
            var page = Assert.IsType<SurveyPageViewModel>(survey.CurrentStep);
            Assert.Equal(new[] { "Video", "Other" }, page.CurrentNodes.Select(n => n.Text));
            // Selecting a node moves down a level: after Video the choices are Live and Playback,
            // and after Live the only choice is No picture.
            page.SelectedNode = page.CurrentNodes[0];
            page.SelectedNode = page.CurrentNodes.Single(n => n.Text == "Live");
            page.SelectedNode = page.CurrentNodes.Single();

            survey.NextStep();
            var info = Assert.IsType<SurveyInfoViewModel>(survey.CurrentStep);
            Assert.Equal("Video / Live / No picture", info.SurveyFullPath);
            info.ErrorMessage = "Black screen";
            info.ErrorCode = "E42";
            info.FilePath = "snapshot.jpg";

            survey.NextStep();
            var summary = Assert.IsType<SurveySummaryViewModel>(survey.CurrentStep);
            Assert.Equal("Video / Live / No picture", summary.SurveyFullPath);
            Assert.Equal("E42", summary.ErrorCode);
            Assert.True(summary.IsSnapshot);
            summary.IsReproduceText = true;
            summary.ReproduceText = "Open camera 1";

            survey.PrevStep();
            Assert.Same(info, survey.CurrentStep);
            survey.PrevStep();
            Assert.Same(page, survey.CurrentStep);
            survey.PrevStep();
            // PrevStep on the first page stays there.
            Assert.Same(page, survey.CurrentStep);

            // Builds the description from the selected path and the info and summary fields, adds
            // it to the collection and sets DialogResult.
            survey.DoneStep();

            Assert.True(survey.DialogResult);
            var description = Assert.Single(descriptions);
            Assert.Equal(new[] { "Video", "Live", "No picture" }, description.Problem.Select(p => p.SourceName));
            Assert.Equal(new[] { 1, 11, 111 }, description.Problem.Select(p => p.Id));
            Assert.Equal("Black screen", description.Message);
            Assert.Equal("E42", description.ErrorCode);
            Assert.Equal("Open camera 1", description.ReproduceText);
            Assert.Equal("7", description.Version);
        }

        [Fact]
        public void Cancel_AddsNothing()
        {
            var descriptions = new ObservableCollection<ProblemDescription>();
            var survey = CreateSurvey(descriptions);

            survey.OnCancel();

            Assert.False(survey.DialogResult);
            Assert.Empty(descriptions);
        }

        [Fact]
        public void Page_UpGoesBackOneLevel_AndAnEmptyMessageIsNA()
        {
            var survey = CreateSurvey(new ObservableCollection<ProblemDescription>());
            var page = (SurveyPageViewModel)survey.CurrentStep;
            page.SelectedNode = page.CurrentNodes[0];
            // CurrentNodes[1] is Playback among Video's children; it has no children, so the path
            // ends there.
            page.SelectedNode = page.CurrentNodes[1];
            Assert.Equal("Video / Playback", page.SurveyFullPath);

            // Drops the last level of the path and shows the parent's children again.
            page.Up();

            Assert.Equal("Video", page.SurveyFullPath);
            Assert.Equal(new[] { "Live", "Playback" }, page.CurrentNodes.Select(n => n.Text));
            // A message that is only whitespace reads back as NA.
            Assert.Equal("NA", new ProblemDescription { Message = " " }.Message);
        }
    }
}
