using System;
using System.IO;
using Markdig;
using DranoNia.MarkdigExtension;

// Reads Markdown from the file named as the argument, or from standard input, and writes its HTML.
var markdown = args.Length > 0 ? File.ReadAllText(args[0]) : Console.In.ReadToEnd();
var pipeline = new MarkdownPipelineBuilder().UseDranoNiaExtensions().Build();
Console.Write(Markdown.ToHtml(markdown, pipeline));
