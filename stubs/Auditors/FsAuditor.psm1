# Stand-in for the FsAuditor product (outside code): audits the files of a folder on this
# machine and exports the audit as a zip report under ./Products/FsAuditor/ExportReport.

function Get-FileEntries([string] $Path) {
    @(Get-ChildItem -LiteralPath $Path -File -Recurse | Sort-Object Length -Descending | ForEach-Object {
        [ordered]@{ name = $_.FullName.Substring((Resolve-Path -LiteralPath $Path).Path.Length).TrimStart('/', '\'); length = $_.Length; lastWriteTimeUtc = $_.LastWriteTimeUtc.ToString('o') }
    })
}

function Invoke-FolderScan([string] $InputJson) {
    $request = $InputJson | ConvertFrom-Json
    $files = @(Get-FileEntries $request.path)
    @{ path = $request.path; files = $files.Count; totalBytes = [long]($files | ForEach-Object { $_.length } | Measure-Object -Sum).Sum; largest = @($files | Select-Object -First 3 | ForEach-Object { $_.name }) } | ConvertTo-Json -Compress
}

function Export-AuditReport([string] $InputJson) {
    $request = $InputJson | ConvertFrom-Json
    $folder = New-Item -ItemType Directory -Force -Path (Join-Path (Get-Location) 'Products/FsAuditor/ExportReport')
    $csv = Join-Path $folder ([IO.Path]::GetFileNameWithoutExtension($request.fileName) + '.csv')
    $files = @(Get-FileEntries $request.path)
    $files | ForEach-Object { [pscustomobject]$_ } | Export-Csv -LiteralPath $csv -NoTypeInformation
    $zipPath = Join-Path $folder $request.fileName
    Remove-Item -LiteralPath $zipPath -ErrorAction Ignore
    $zip = [IO.Compression.ZipFile]::Open($zipPath, 'Create')
    [void][IO.Compression.ZipFileExtensions]::CreateEntryFromFile($zip, $csv, 'audit.csv')
    $zip.Dispose()
    Remove-Item -LiteralPath $csv
    @{ fileName = $request.fileName; entries = $files.Count } | ConvertTo-Json -Compress
}

Export-ModuleMember -Function Invoke-FolderScan, Export-AuditReport
